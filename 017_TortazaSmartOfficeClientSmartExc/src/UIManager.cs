/*
 * Connects an SSInfo layout to a WinForms ListView and moves SmartObjects in and out of it.
 * InitListView applies the style, the column headers and the groups. AddToList and UpdateList fill
 * rows by reading each visible column's SIcol attribute from a SmartObject, and the retrieval
 * helpers read the SmartObjects back from each item's Tag. Each row's Tag holds its SmartObject,
 * and the ListView's own Tag holds the insert-at-top flag written by InitListStyle and read by
 * AddToList, so the style must be set before items are added. Most list methods catch exceptions,
 * log them through SmartUtil.LogException and return whatever they had built so far.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Tortaza.SmartOffice.Client.SmartExcelReportPlugin;
using Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Util;
using ListViewSorter = Tortaza.SmartOffice.Client.SmartPost.ListViewSorter;

namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin
{
    internal class UIManager
    {
        #region Utility funcitons

        /// <summary>
        /// Shows a message
        /// </summary>
        public static DialogResult ShowMessage(Exception oException)
        {
            // Shows only the exception's message, titled with the application name from
            // ConfigManager. ShowMessageDebug adds the stack trace.
            return MessageBox.Show(oException.Message, ConfigManager.Instance.AppName);
        }

        public static DialogResult ShowMessageDebug(Exception oException)
        {
            // The stack trace is placed directly before the message, with no separator between
            // them.
            return MessageBox.Show(oException.StackTrace + oException.Message, ConfigManager.Instance.AppName);
        }

        public static DialogResult ShowMessageDebug(String Message)
        {
            return MessageBox.Show(Message, ConfigManager.Instance.AppName);
        }
        /// <summary>
        /// Calls Util.ProgressBar.End first, which none of the other message helpers do.
        /// </summary>
        public static DialogResult ShowMessage(String Message, MessageBoxButtons btns, MessageBoxIcon icons)
        {
            Util.ProgressBar.End();
            return MessageBox.Show(Message, ConfigManager.Instance.AppName, btns, icons);

        }

        public static DialogResult ShowMessageYesNo(String Message)
        {
            return MessageBox.Show(Message, ConfigManager.Instance.AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

        }

        /// <summary>
        /// Shows a message
        /// </summary>
        public static DialogResult ShowMessage(string Message)
        {
            // Always uses the OK button with the Asterisk icon.
            return MessageBox.Show(Message, ConfigManager.Instance.AppName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// This function returns the form's caption as the application name + ": " + the given title
        /// </summary>
        public static string GetFormCaption(string Title)
        {
            // Example: app name "Report" and title "Sales" give "Report: Sales". An empty app name
            // returns the title as it is, and a null or empty title returns the app name alone.
            string name = ConfigManager.Instance.AppName;

            if (name.Length == 0)
                return Title;
            if (!string.IsNullOrEmpty(Title))
                name = name + ": " + Title;

            return name;
        }

        #endregion

        #region ListView Setup functions

        /// <summary>
        /// Rebuilds the headers by walking column ids from 0 to LastColumnIndex, so headers appear
        /// in id order, which is document order, and not in Hashtable order. Ids with no column are
        /// skipped.
        /// </summary>
        public static void InitListColumns(ListView oListView, SSInfo oSSInfo)
        {
            try
            {
                oListView.Columns.Clear();

                int nMaxIndex = oSSInfo.LastColumnIndex;
                for (int nIndex = 0; nIndex <= nMaxIndex; nIndex++)
                {

                    Column oColumn = oSSInfo[nIndex];
                    if (oColumn != null)
                    {
                        int nAlign = oColumn.Align;
                        // Align 0 centres the column, a positive value right-aligns it and a
                        // negative value left-aligns it. For example, -1 gives Left.
                        HorizontalAlignment oAlignment = (nAlign == 0) ? HorizontalAlignment.Center : ((nAlign > 0) ? HorizontalAlignment.Right : HorizontalAlignment.Left);
                        // Hidden columns get no header, so header positions count visible columns
                        // only. UpdateList and AddToList rely on this when they write subitems by
                        // visible position.
                        if (oColumn.Visible && oColumn != null && oColumn.Visible)
                        {
                            // Width is converted to a 16-bit value, so a width above 32767 throws,
                            // and the columns after it are not added.
                            ColumnHeader lvColumn = oListView.Columns.Add(oColumn.Caption, Convert.ToInt16(oColumn.Width), oAlignment);
                            lvColumn.Tag = oColumn.ColumnType;
                        }
                    }
                }
            }
            catch (Exception oException)
            {
                SmartUtil.LogException(oException);
            }
        }

        /// <summary>
        /// Groups are read by keys 0 to GroupCount-1, matching how SSInfo numbers them. Each group
        /// is inserted at its Order, which equals its key, so the list ends up in document order.
        /// </summary>
        public static void InitListGroups(ListView oListView, SSInfo oSSInfo)
        {
            try
            {
                oListView.Groups.Clear();
                int nMaxIndex = oSSInfo.GroupCount;
                
                for (int nIndex = 0; nIndex < nMaxIndex; nIndex++)
                {

                    Group oGroup = oSSInfo.GetListViewGroup(nIndex);
                    if (oGroup != null)
                    {
                        ListViewGroup oListViewGroup = new ListViewGroup(oGroup.Desc, HorizontalAlignment.Left);
                        // The group's Name is the configured id, while its header text is the
                        // description.
                        oListViewGroup.Name = oGroup.Id;
                        oListView.Groups.Insert(oGroup.Order, oListViewGroup);
                    }
                }
            }
            catch (Exception oException)
            {
                SmartUtil.LogException(oException);
            }
        }

        /// <summary>
        /// This method initializes the listview style: details view with gridlines and full row select,
        /// check boxes and sorting as configured in the SSInfo, and whether new items are inserted at the top
        /// </summary>

        public static void InitListStyle(ListView oListView, SSInfo oSSInfo)
        {
            try
            {
                oListView.CheckBoxes = oSSInfo.HasCheckListView;
                oListView.GridLines = true;
                oListView.View = View.Details;
                oListView.FullRowSelect = true;
                // The list's Tag carries the insert-at-top flag, which AddToList turns back into a
                // bool with Convert.ToBoolean.
                oListView.Tag = oSSInfo.InsertItemAtTopOfList;

                if (oSSInfo.Sortable)
                {
                    oListView.HeaderStyle = ColumnHeaderStyle.Clickable;
                    //Create a new instance of the ListViewSorter class.
                    //Set the ListViewItemSorter property to the new ListViewSorter object.
                    ListViewSorter oListViewSorter = new ListViewSorter();
                    // The configured SortColIndex picks the column the sorter starts with, and
                    // assigning ListViewItemSorter makes the list sort through it.
                    oListViewSorter.SortColumn = oSSInfo.SortColIndex;

                     oListView.ListViewItemSorter = oListViewSorter;
                }
                else
                {
                    oListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
                }
            }
            catch (Exception oException)
            {
                SmartUtil.LogException(oException);
            }
        }

        /// <summary>
        /// Style comes first so that the list's Tag holds the insert-at-top flag. Columns and
        /// groups are then rebuilt from scratch, since each step clears what it replaces.
        /// </summary>
        public static void InitListView(ListView oListView, ref SSInfo oSSInfo)
        {
            InitListStyle(oListView, oSSInfo);
            InitListColumns(oListView, oSSInfo);
            InitListGroups(oListView, oSSInfo);
        }

        #endregion

        #region Features for Selection of List
 
        public static void CheckAll(ListView lvList, bool bCheckAll)
        {
            try
            {
                foreach (ListViewItem vItem in lvList.Items)
                {
                    // Items without a Tag are left unchanged. AddToList tags only items whose
                    // SmartObject has a non-empty Id.
                    if (vItem.Tag == null)
                        continue;
                    vItem.Checked = bCheckAll;
                }
            }
            catch (Exception oException)
            {
                SmartUtil.LogException(oException);
            }
        }

        /// <summary>
        /// Walks only the checked items and returns their SmartObjects in list order, skipping
        /// items without one.
        /// </summary>
        public static SmartObjectArray GetSelectedRecords(ListView oListView, bool AddtoFavourite = false)
        {
            SmartObjectArray oRecords = new SmartObjectArray();
            try
            {
                foreach (ListViewItem vItem in oListView.CheckedItems)
                {
                    SmartObject oContact = (SmartObject)vItem.Tag;
                    if (!SmartObject.IsNull(oContact))
                    {
                        oRecords.Add(oContact);
                    }

                    // With AddtoFavourite, the count for each returned record's Id in
                    // SIManager.Instance.Favourite goes up by one, starting at 1 the first time.
                    // Example: an Id checked during three calls reaches 3.
                    if (AddtoFavourite && !SmartObject.IsNull(oContact))
                    {
                        if (SIManager.Instance.Favourite.ContainsKey(oContact.Id))
                        {
                            SIManager.Instance.Favourite[oContact.Id]++;
                        }
                        else
                        {
                            SIManager.Instance.Favourite.Add(oContact.Id, 1);
                        }
                    }
                }
            }
            catch (Exception oException)
            {
                SmartUtil.LogException(oException);
            }

            return oRecords;
        }



        /// <summary>
        /// Returns the unchecked items whose Tag holds a SmartObject, which is the opposite of
        /// GetCheckedRecords.
        /// </summary>
        public static SmartObjectArray GetUnSelectedRecords(ListView oListView)
        {
            SmartObjectArray oRecords = new SmartObjectArray();
            try
            {
                foreach (ListViewItem vItem in oListView.Items)
                {
                    if (!vItem.Checked)
                    {
                        // A Tag of another type makes the cast throw. The catch logs it and
                        // returns the records gathered before that item.
                        SmartObject oContact = (SmartObject)vItem.Tag;
                        if (!SmartObject.IsNull(oContact))
                        {
                            oRecords.Add(oContact);
                        }
                    }
                }
            }
            catch (Exception oException)
            {
                SmartUtil.LogException(oException);
            }

            return oRecords;
        }


        /// <summary>
        /// Returns every item's SmartObject in display order, skipping items whose Tag
        /// SmartObject.IsNull reports as null.
        /// </summary>
        public static SmartObjectArray GetAllRecords(ListView oListView)
        {
            SmartObjectArray oSmartObjects = new SmartObjectArray();
            try
            {
                foreach (ListViewItem olvItem in oListView.Items)
                {
                    SmartObject oContact = (SmartObject)olvItem.Tag;
                    if (!SmartObject.IsNull(oContact))
                    {
                        oSmartObjects.Add(oContact);
                    }
                }
            }
            catch (Exception oException)
            {
                SmartUtil.LogException(oException);
            }

            return oSmartObjects;
        }

        /// <summary>
        /// This function returns all the selected/checked contacts from the list in an SmartObjectArray
        /// </summary>
        public static SmartObjectArray GetCheckedRecords(ListView oListView)
        {
            SmartObjectArray oSmartObjects = new SmartObjectArray();
            try
            {
                foreach (ListViewItem olvItem in oListView.Items)
                {
                    // Reads Checked on each item instead of using CheckedItems. Unlike
                    // GetSelectedRecords, it never touches the favourites.
                    if (olvItem.Checked == true)
                    {
                        SmartObject oContact = ((SmartObject)olvItem.Tag);
                        if (!SmartObject.IsNull(oContact))
                        {
                            oSmartObjects.Add(oContact);
                        }
                    }
                }
            }
            catch (Exception oException)
            {
                SmartUtil.LogException(oException);
            }

            return oSmartObjects;
        }
        /// <summary>
        /// The array has one entry per tagged item, so it can be shorter than the item count.
        /// Positions follow list order.
        /// </summary>
        public static string[] GetAllRecordIds(ListView oListView)
        {
            SmartObjectArray oSelectedContacts = GetAllRecords(oListView);
            string[] Ids = new string[oSelectedContacts.Count];
            for (int i = 0; i < oSelectedContacts.Count; i++)
            {
                Ids[i] = (oSelectedContacts.GetAt(i)).Id;
            }

            return Ids;
        }
        public static string[] GetCheckedRecordIds(ListView oListView)
        {
            SmartObjectArray oSelectedContacts = GetCheckedRecords(oListView);
            string[] Ids = new string[oSelectedContacts.Count];
            for (int i = 0; i < oSelectedContacts.Count; i++)
            {
                Ids[i] = (oSelectedContacts.GetAt(i)).Id;
            }

            return Ids;
        }

        /// <summary>
        /// Gets the index of the selected item corresponding to the SMO
        /// </summary>
        /// <param name="oRecord">Record to search for</param>
        public static int GetRecordIndex(ListView oListView, SmartObject oRecord)
        {
            int nIndex = -1;
            try
            {
                // A null record gives -1 at once. -1 also means no match, or an exception during
                // the scan, which is not logged here.
                if (SmartObject.IsNull(oRecord))
                    return nIndex;
                foreach (ListViewItem olvItem in oListView.Items)
                {
                    SmartObject oContact = (SmartObject)olvItem.Tag;
                    // Matches by Id, not by reference, so a different SmartObject with the same Id
                    // counts as found.
                    if (!SmartObject.IsNull(oContact) && oContact.Id == oRecord.Id)
                    {
                        nIndex = olvItem.Index;
                        break;
                    }
                }
            }
            catch (Exception)
            {
                nIndex = -1;
            }

            return nIndex;
        }

        /// <summary>
        /// Deletes the item at specified index
        /// </summary>        
        public static void DeleteAt(ListView oListView, int index)
        {
            try
            {
                // Indexes outside 0 to Count-1 are ignored.
                if (index < 0 || index > oListView.Items.Count - 1)
                    return;

                int nIndex = -1;
                ListViewItem olvItem = oListView.Items[index];
                if (olvItem == null)
                    return;

                nIndex = olvItem.Index;
                olvItem.Remove();


                // After the removal, the item just above the deleted one is selected. Example:
                // deleting index 3 selects index 2, while deleting index 0 selects nothing.
                if (oListView.Items.Count > 0)
                {
                    if (nIndex > 0)
                        oListView.Items[nIndex - 1].Selected = true;
                }
            }
            catch (Exception oException)
            {
                SmartUtil.LogException(oException);
            }
        }


        /// <summary>
        /// Gets the contact for the specified id
        /// </summary>        
        public static SmartObject GetContact(ListView oListView, string ContactId)
        {
            // Returns the first row's SmartObject whose Id equals ContactId, or null. Unlike
            // GetContactFromListView, it gives the object and not the index.
            SmartObject oContact = null;

            try
            {
                foreach (ListViewItem olvItem in oListView.Items)
                {
                    object oItem = olvItem.Tag;
                    SmartObject oCurContact = (SmartObject)oItem;

                    if (!SmartObject.IsNull(oCurContact) && oCurContact.Id.Equals(ContactId) == true)
                    {
                        oContact = oCurContact;
                        break;
                    }

                }
            }
            catch (Exception oException)
            {
                SmartUtil.LogException(oException);
            }

            return oContact;

        }

        /// <summary>
        /// Rewrites an existing row in place. A SmartObject whose Id is not in the list is ignored,
        /// and no row is added for it.
        /// </summary>
        public static void UpdateList(SmartObject oSmartObject, ListView oListView, SSInfo oSSInfo)
        {
            try
            {
                ListViewItem olvItem = null;

                int Index = GetContactFromListView(oListView, oSmartObject.Id);

                if (Index == -1)
                    return;

                olvItem = oListView.Items[Index];

                int nMaxIndex = oSSInfo.LastColumnIndex;
                // nPos counts visible columns, matching the header positions InitListColumns
                // created. Example: column 0 visible, 1 hidden and 2 visible write subitems 0 and
                // 1, and subitem 0 is the item's main text.
                int nPos = 0;
                for (int nIndex = 0; nIndex <= nMaxIndex; nIndex++)
                {
                    Column oColumn = oSSInfo[nIndex];
                    if (oColumn != null && oColumn.Visible)
                    {
                        string ColumnColName = oColumn.SIcol;
                        string Value = oSmartObject.GetAttrValue(ColumnColName);
                        // The subitem is addressed by its position among the visible columns.
                        olvItem.SubItems[nPos].Text = Value;
                        nPos++;
                    }
                }
            }
            catch (Exception oException)
            {
                SmartUtil.LogException(oException);
            }
        }

        public static ListViewItem AddToList(SmartObject oSmartObject, ListView oListView, SSInfo oSSInfo, bool bAllowDuplicate)
        {
            ListViewItem olvItem = null;
            try
            {


                // Passes null as the group, so the new row is not placed in any group.
                olvItem = AddToList(oSmartObject, oListView, oSSInfo, bAllowDuplicate, null);

            }
            catch (Exception oException)
            {
                SmartUtil.LogException(oException);
            }

            return olvItem;

        }

        public static ListViewItem AddToList(SmartObject oSmartObject, ListView oListView, SSInfo oSSInfo, bool bAllowDuplicate, ListViewGroup oListViewGroup)
        {
            ListViewItem olvItem = null;
            int nMaxIndex = 0;
            try
            {

                // When duplicates are not allowed, an existing row with the same Id is refreshed
                // instead of a new one being added. Its check state and Tag take the new object,
                // and UpdateColumnValues rewrites every column but the first.
                if (!bAllowDuplicate)
                {
                    int Index = GetContactFromListView(oListView, oSmartObject.Id);
                    if (Index != -1)
                    {
                        olvItem = oListView.Items[Index];
                        olvItem.Checked = oSmartObject.IsSelected;
                        olvItem.Tag = oSmartObject;

                        UpdateColumnValues(oSmartObject, olvItem, oSSInfo);

                        return olvItem;
                    }
                }

                nMaxIndex = oSSInfo.LastColumnIndex;
                // True means new rows go to the top of the list. A null Tag converts to false, so
                // rows are then appended.
                bool b = System.Convert.ToBoolean(oListView.Tag);

                for (int nIndex = 0; nIndex <= nMaxIndex; nIndex++)
                {
                    Column oColumn = oSSInfo[nIndex];
                    if (oColumn != null && oColumn.Visible)
                    {
                        string ColumnColName = oColumn.SIcol;
                        string Value = oSmartObject.GetAttrValue(ColumnColName);
                        
                        // The image-id column is shown as a flag: an empty value or "0" becomes an
                        // empty cell, and any other value becomes "Yes".
                        if (ColumnColName == Constants.Database.COL_IMGID)
                        {
                            if (string.IsNullOrEmpty(Value) || Value == "0")
                                Value = string.Empty;
                            else Value = "Yes";
                        }
                        // Column id 0 creates the row and fills its main text, and later visible
                        // columns append subitems to it. The row is therefore created only when
                        // column 0 is visible.
                        if (nIndex == 0)
                        {
                            if (b)
                                olvItem = oListView.Items.Insert(0, Value);
                            else olvItem = oListView.Items.Insert(oListView.Items.Count, Value);
                            // The Tag is set only when the object has a non-empty Id, so rows
                            // without one are skipped by the lookup and selection helpers that
                            // read Tag.
                            if (!String.IsNullOrEmpty(oSmartObject.Id))
                            {
                                olvItem.Tag = oSmartObject;
                                olvItem.Checked = oSmartObject.IsSelected;
                            }
                        }
                        else
                        {
                            olvItem.SubItems.Add(Value);
                        }
                    }
                }
                // A new row is scrolled into view, focused and selected when it went to the top,
                // or when it was appended at the end with HasSelectLastRecord set.
                if (oSSInfo.HasSelectLastRecord && !b)
                {
                    olvItem.EnsureVisible();
                    olvItem.Focused = true;
                    olvItem.Selected = true;
                }
                else if (b)
                {
                    olvItem.EnsureVisible();
                    olvItem.Focused = true;
                    olvItem.Selected = true;
                }
                //Adding the listview item to the group
                if (oListViewGroup != null)
                    olvItem.Group = oListViewGroup;
            }

            catch (Exception oException)
            {
                SmartUtil.LogException(oException);
            }
            return olvItem;
        }

        

        /// <summary>
        /// This function returns the index, in the contacts listview, of the contact based on its key()
        /// </summary>
        public static int GetContactFromListView(ListView oListView, string ContactId)
        {
            // Returns the index of the first row whose SmartObject Id equals ContactId, using an
            // ordinal, case-sensitive comparison. Rows with no object or an empty Id are skipped,
            // and -1 means not found.
            int nIndex = -1;

            try
            {
                foreach (ListViewItem olvItem in oListView.Items)
                {
                    object oItem = olvItem.Tag;
                    SmartObject oCurContact = (SmartObject)oItem;

                    if (!SmartObject.IsNull(oCurContact) && oCurContact.Id.Length != 0)
                    {
                        if (ContactId.Equals(oCurContact.Id) == true)
                        {
                            nIndex = olvItem.Index;
                            break;
                        }
                    }
                }
            }
            catch (Exception oException)
            {
                SmartUtil.LogException(oException);
            }

            return nIndex;
        }

        /// <summary>
        /// This function sets the smartobject to selected or unselected based on Id's passed in
        /// This is done on the current listview.
        /// </summary>
        /// <param name="oSelectedContacts"></param>
        /// <param name="oUnSelectedContacts"></param>
        /// <param name="listView"></param>
        public static void SetItemState(ref SmartObjectArray oSelectedContacts, ref SmartObjectArray oUnSelectedContacts, ref ListView listView)
        {
            // Each listed object is matched by Id against every row, so the work grows with the
            // list size times the number of ids. All rows sharing an Id are updated, and both the
            // row's object and its check box change.
            try
            {
                if (oSelectedContacts != null)
                {
                    for (int i = 0; i < oSelectedContacts.Count; i++)
                    {
                        SmartObject oSmo = oSelectedContacts.GetAt(i);
                        if (oSmo != null)
                        {
                            string SelectedContactId = oSmo.Id;

                            foreach (ListViewItem olvItem in listView.Items)
                            {
                                SmartObject oCo = (SmartObject)olvItem.Tag;

                                if (oCo != null)
                                {
                                    
                                    if (SelectedContactId.Equals(oCo.Id))
                                    {
                                        //selected
                                        oCo.IsSelected = true;
                                        olvItem.Checked = true;
                                    }
                                }
                            }

                        }
                    }
                }

                // Unselection runs after selection, so an Id present in both arrays ends up
                // unchecked.
                if (oUnSelectedContacts != null)
                {
                    for (int i = 0; i < oUnSelectedContacts.Count; i++)
                    {
                        SmartObject oSmo = oUnSelectedContacts.GetAt(i);
                        if (oSmo != null)
                        {
                            string UnSelectedContactId = oSmo.Id;

                            foreach (ListViewItem olvItem in listView.Items)
                            {
                                SmartObject oCo = (SmartObject)olvItem.Tag;

                                if (oCo != null)
                                {
                                    
                                    if (UnSelectedContactId.Equals(oCo.Id))
                                    {
                                        //unselected
                                        oCo.IsSelected = false;
                                        olvItem.Checked = false;
                                    }
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception oException)
            {
                SmartUtil.LogException(oException);
            }
        }

        #endregion

        #region Privates
        /// <summary>
        /// Updates values for the specified list item based on the smartobject
        /// </summary>
        private static void UpdateColumnValues(SmartObject oSmartObject, ListViewItem olvItem, SSInfo oSSInfo)

        {
            try
            {
                int nMaxIndex = oSSInfo.LastColumnIndex;
                // Starts at 1 because column 0 is the item's own text, which is left unchanged.
                // Like UpdateList, it uses the position among visible columns as the subitem position.
                int nPos = 1;
                // Column id 0 is skipped so that the ids line up with nPos starting at 1.
                for (int nIndex = 1; nIndex <= nMaxIndex; nIndex++)
                {
                    Column oColumn = oSSInfo[nIndex];
                    if (oColumn != null && oColumn.Visible)
                    {
                        string ColumnColName = oColumn.SIcol;
                        string Value = oSmartObject.GetAttrValue(ColumnColName);
                        // Each subitem is replaced by removing it and inserting a new one at the
                        // same position, so the new cell keeps only its text, and any styling set
                        // on the old subitem is dropped.
                        olvItem.SubItems.RemoveAt(nPos);
                        ListViewItem.ListViewSubItem item = new ListViewItem.ListViewSubItem();
                        item.Text = Value;
                        olvItem.SubItems.Insert(nPos, item);
                        nPos++;
                    }
                }
            }
            catch (Exception oException)
            {
                SmartUtil.LogException(oException);
            }
        }

        #endregion Privates
    }
}
