/*
 * Static helpers for message boxes, form captions and ListView grids laid out by an SSInfo column
 * and group description, where each row carries its SmartObject record in its Tag. InitListView
 * prepares a view by first applying saved visible-column ids and the enterprise and product column
 * rules to the SSInfo, then setting style, headers and groups. AddToList, UpdateList and the
 * record getters afterwards rely on those same visible columns and Tag records. Rows are matched
 * by record Id. The list's own Tag holds the insert-at-top flag that InitListStyle sets and
 * AddToList reads. Most methods catch exceptions and log them through SmartUtil.LogException,
 * returning whatever was built so far, -1 or null.
 */
using Tortaza.SmartOffice.Client.SmartPost.Constants;
using Tortaza.SmartOffice.Client.SmartPost.Util;
using ProgressBar = Tortaza.SmartOffice.Client.SmartPost.Util.ProgressBar;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartPost
{
    class UIManager
    {
        /// <summary>
        /// Shows only the exception's Message, passing an empty second argument and the configured
        /// AppName to EzMessageBox; the stack trace is left out, unlike ShowMessageDebug.
        /// </summary>
        public static DialogResult ShowMessage(Exception oException)
        {
            return EzMessageBox.ShowMessage(oException.Message, string.Empty, ConfigManager.Instance.AppName);
        }
        /// <summary>
        /// Puts the stack trace text first and appends the message right after it, in a plain
        /// MessageBox captioned with AppName.
        /// </summary>
        public static DialogResult ShowMessageDebug(Exception oException)
        {
            return MessageBox.Show(oException.StackTrace + oException.Message, ConfigManager.Instance.AppName);
        }

        public static DialogResult ShowMessageDebug(string Message)
        {
            return MessageBox.Show(Message, ConfigManager.Instance.AppName);
        }
        /// <summary>
        /// Calls ProgressBar.End before the box appears, so ShowMessageYesNo and
        /// ShowMessage(string), which route through here, also end any running progress display
        /// first.
        /// </summary>
        public static DialogResult ShowMessage(string Message, MessageBoxButtons btns, MessageBoxIcon icons)
        {
          ProgressBar.End();
          return EzMessageBox.ShowMessage(Message, ConfigManager.Instance.AppName, btns, icons);
        }

        public static DialogResult ShowMessageYesNo(string Message)
        {
            return ShowMessage(Message, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
        public static DialogResult ShowMessage(string Message)
        {
            return ShowMessage(Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// Builds a window title: AppName "App" with Title "Contacts" gives "App: Contacts", an
        /// empty or null Title gives "App", and an empty AppName returns Title unchanged, even when
        /// it is null.
        /// </summary>
        public static string GetFormCaption(string Title)
        {
            string Text = ConfigManager.Instance.AppName;

            if (Text.Length == 0) return Title;
            if (!string.IsNullOrEmpty(Title)) Text = Text + ": " + Title;
            return Text;
        }
        #region ListView handling
        /// <summary>
        /// Rebuilds the headers from SSInfo slots 0 through LastColumnIndex inclusive, one header
        /// per non-null visible column in slot order; an exception ends the loop and keeps the
        /// headers added so far.
        /// </summary>
        public static void InitListColumns(ListView oListView, SSInfo oSSInfo)
        {
            try
            {
                oListView.Columns.Clear();

                for (int i = 0; i <= oSSInfo.LastColumnIndex; i++)
                {
                    Column oColumn = oSSInfo[i];
                    if (oColumn == null) continue;

 
                    // Align 0 centers the header, any positive value right-aligns it and any
                    // negative value left-aligns it.
                    int columnAlignValue = oColumn.Align;
                    HorizontalAlignment columnAlignment = columnAlignValue == 0 ? HorizontalAlignment.Center : columnAlignValue > 0 ? HorizontalAlignment.Right : HorizontalAlignment.Left;
					if (!oColumn.Visible) continue;

					if (oColumn != null && oColumn.Visible)
                    {  
                        // Width goes through Convert.ToInt16, so a width outside the Int16 range
                        // throws and the catch stops adding further headers.
                        ColumnHeader ch = oListView.Columns.Add(oColumn.Caption, Convert.ToInt16(oColumn.Width), columnAlignment);
                        ch.Tag = oColumn.ColumnType;
                    }
                }
            }
            catch (Exception exc)
            {
                SmartUtil.LogException(exc);
            }
        }

        /// <summary>
        /// Clears and recreates the groups from SSInfo, skipping null entries; each group's Id
        /// becomes the ListViewGroup Name, so it can be looked up by key, and Desc becomes the
        /// header text.
        /// </summary>
        public static void InitListGroups(ListView oListView, SSInfo oSSInfo)
        {
            try
            {
                oListView.Groups.Clear();

                int groupsCount = oSSInfo.GroupCount;

                for (int i = 0; i < groupsCount; i++)
                {
                    Group group = oSSInfo.GetListViewGroup(i);
                    if (group == null) continue;
                    ListViewGroup lvGroup = new ListViewGroup(group.Desc, HorizontalAlignment.Left);
                    lvGroup.Name = group.Id;
                    // Order is used as the insert position, so it must not exceed the number of
                    // groups inserted so far; a larger Order makes Insert throw and the catch ends
                    // the loop.
                    oListView.Groups.Insert(group.Order, lvGroup);
                } 
            }
            catch (Exception exc)
            {
                SmartUtil.LogException(exc);
            }
        }

        /// <summary>
        /// Applies the fixed details-grid look plus the SSInfo switches for checkboxes and sorting.
        /// </summary>
        public static void InitListStyle(ListView oListView, SSInfo oSSInfo)
        {
            try
            {
                oListView.CheckBoxes = oSSInfo.HasCheckListView;
                oListView.GridLines = true;
                oListView.View = View.Details;
                oListView.FullRowSelect = true;
                // Stores the insert-at-top flag on the list itself; AddToList reads it back with
                // Convert.ToBoolean, so a list never passed through here has a null Tag and
                // appends new rows at the end.
                oListView.Tag = oSSInfo.InsertItemAtTopOfList;
                if (oSSInfo.Sortable)
                {
                    oListView.HeaderStyle = ColumnHeaderStyle.Clickable;
                    // A sorter is only installed when SSInfo is sortable; the other branch makes
                    // headers non-clickable but leaves any existing ListViewItemSorter as it is.
                    oListView.ListViewItemSorter = new ListViewSorter();
                }
                else
                {
                    oListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
                }
            }
            catch (Exception oExecption)
            {
                SmartUtil.LogException(oExecption);
            }
        }

        /// <summary>
        /// Order matters: the two SSInfo adjustments change column visibility and can delete
        /// columns, so they must run before InitListColumns reads visibility, or the headers would
        /// ignore the saved choices and the enterprise and product rules.
        /// </summary>
        public static void InitListView(ListView oListView, ref SSInfo oSSInfo)
        {
            try
            {
                LoadVisibleColumnIds(ref oSSInfo);
                SetCustomizableValues(ref oSSInfo);

                InitListStyle(oListView, oSSInfo);
                InitListColumns(oListView, oSSInfo);
                InitListGroups(oListView, oSSInfo);
            }
            catch (Exception exc)
            {
                SmartUtil.LogException(exc);
            }
        }
        /// <summary>
        /// Only rows with a non-null Tag change state, so rows AddToList created for records with
        /// an empty Id, which get no Tag, are never checked or unchecked here.
        /// </summary>
        public static void CheckAll(ListView lvList, bool bCheckAll)
        {
            try
            {
                foreach (ListViewItem item in lvList.Items)
                {
                    if (item.Tag != null) item.Checked = bCheckAll;
                }
            }
            catch (System.Exception oException)
            {
                SmartUtil.LogException(oException);
            }
        }

        /// <summary>
        /// Walks CheckedItems and returns their Tag records, skipping those SmartObject.IsNull
        /// rejects; a Tag of another type throws on the cast, and the records gathered before it
        /// are returned.
        /// </summary>
        public static SmartObjectArray GetSelectedRecords(ListView oListView)
        {
            SmartObjectArray oArray = new SmartObjectArray();
            try
            {
                foreach (ListViewItem item in oListView.CheckedItems)
                {
                    SmartObject oRecord = (SmartObject)item.Tag;
                    if (!SmartObject.IsNull(oRecord)) oArray.Add(oRecord);
                }
            }
            catch (System.Exception oException)
            {
                SmartUtil.LogException(oException);
            }
            return oArray;
        }
        /// <summary>
        /// Collects the records of every row whose checkbox is clear, the counterpart of
        /// GetCheckedRecords.
        /// </summary>
        public static SmartObjectArray GetUnSelectedRecords(ListView oListView)
        {
            SmartObjectArray oArray = new SmartObjectArray();
            try
            {
                foreach (ListViewItem item in oListView.Items)
                {
                    if (!item.Checked)
                    {
                        SmartObject oRecord = (SmartObject)item.Tag;
                        if (!SmartObject.IsNull(oRecord)) oArray.Add(oRecord);
                    }
                }
            }
            catch (System.Exception oException)
            {
                SmartUtil.LogException(oException);
            }
            return oArray;
        }
        /// <summary>
        /// Returns the record of every row whose Tag passes SmartObject.IsNull, whether checked or
        /// not.
        /// </summary>
        public static SmartObjectArray GetAllRecords(ListView oListView)
        {
            SmartObjectArray oArray = new SmartObjectArray();
            try
            {
                foreach (ListViewItem item in oListView.Items)
                {
                    SmartObject oRecord = (SmartObject)item.Tag;
                    if (!SmartObject.IsNull(oRecord)) oArray.Add(oRecord);
                }
            }
            catch (System.Exception oException)
            {
                SmartUtil.LogException(oException);
            }
            return oArray;
        }

        /// <summary>
        /// Collects records of checked rows by scanning all Items and testing Checked;
        /// GetCheckedRecordIds builds on this.
        /// </summary>
        public static SmartObjectArray GetCheckedRecords(ListView oListView)
        {
            SmartObjectArray oArray = new SmartObjectArray();
            try
            {
                foreach (ListViewItem item in oListView.Items)
                {
                    if (item.Checked)
                    {
                        SmartObject oRecord = (SmartObject)item.Tag;
                        if (!SmartObject.IsNull(oRecord)) oArray.Add(oRecord);
                    }
                }
            }
            catch (System.Exception oException)
            {
                SmartUtil.LogException(oException);
            }
            return oArray;
        }
		/// <summary>
		/// Maps GetAllRecords to an array of Ids in the same order; a record with a null Id leaves
		/// a null entry.
		/// </summary>
		public static string[] GetAllRecordIds(ListView oListView)
		{
			SmartObjectArray allRecords = GetAllRecords(oListView);
			string[] IdArray = new string[allRecords.Count];
			for (int i = 0; i < allRecords.Count; i++)
			{
				IdArray[i] = allRecords.GetAt(i).Id;
			}
			return IdArray;
		}
        /// <summary>
        /// Same mapping as GetAllRecordIds, limited to checked rows through GetCheckedRecords.
        /// </summary>
        public static string[] GetCheckedRecordIds(ListView oListView)
        {
            SmartObjectArray checkedRecords = GetCheckedRecords(oListView);
            string[] IdArray = new string[checkedRecords.Count];
            for (int i = 0; i < checkedRecords.Count; i++)
            {
                IdArray[i] = checkedRecords.GetAt(i).Id;                
            }
            return IdArray;
        }

        /// <summary>
        /// Returns the index of the first row whose record Id equals oRecord.Id by string equality,
        /// or -1 when oRecord is null, nothing matches or any exception occurs; here the exception
        /// is not logged.
        /// </summary>
        public static int GetRecordIndex(ListView oListView, SmartObject oRecord)
        {
            int index = -1;
            try
            {
                if (SmartObject.IsNull(oRecord)) return index;

                foreach (ListViewItem item in oListView.Items)
                {
                    SmartObject oRec = (SmartObject)item.Tag;
                    if (!SmartObject.IsNull(oRec))
                    {
                        if (oRec.Id == oRecord.Id)
                        {
                            index = item.Index;
                            break;
                        }
                    }
                }                
            }
            catch (System.Exception)
            {
                index = -1;
            }
            return index;
        }
        public static void DeleteAt(ListView oListView, int index)
        {
            try
            {
               // Out-of-range indexes, including any index on an empty list, return without
               // change.
               if (index < 0 || index > oListView.Items.Count - 1) return;
               int nItemIndex = -1;
               ListViewItem item = oListView.Items[index];
               if(item == null ) return;

               // The index is captured before Remove, while the item still belongs to the list;
               // e.g. deleting index 3 then selects the row now at index 2.
               nItemIndex = item.Index; //Selected index item 
               item.Remove();

               if (oListView.Items.Count > 0 && nItemIndex > 0)
               {
                    // Select the item above the deleted one (as long as its not the zero'th)
                    oListView.Items[nItemIndex - 1].Selected = true;
               }
            }
            catch (System.Exception oException)
            {
                SmartUtil.LogException(oException);
            }
        }

        /// <summary>
        /// Linear search returning the first row record whose Id equals ContactId, or null when
        /// none matches.
        /// </summary>
        public static SmartObject GetContact(ListView oListView, string ContactId)
        {
            SmartObject oContact = null;
            try
            {
                foreach (ListViewItem item in oListView.Items)
                {
                    SmartObject oRecord = (SmartObject)item.Tag;
                    if (!SmartObject.IsNull(oRecord) && oRecord.Id.Equals(ContactId))
                    {
                        oContact = oRecord;
                        break;
                    }
                }
            }
            catch (System.Exception oException)
            {
                SmartUtil.LogException(oException);
            }
            return oContact;
        }


        /// <summary>
        /// Subitems are indexed by visible position, counting only the non-null visible columns,
        /// matching how AddToList builds the row.
        /// </summary>
        public static void UpdateList(SmartObject oSmartObject, ListView oListView, SSInfo oSSInfo)
        {
            try
            {
                ListViewItem updatedRow = null;
                // The row is found by record Id; a record not in the list leaves the list
                // unchanged rather than being added.
                int idx = GetContactFromListView(oListView, oSmartObject.Id);
                if (idx == -1) return;
                updatedRow = oListView.Items[idx];

                int pos = 0;
                for (int i = 0; i <= oSSInfo.LastColumnIndex; i++)
                {
                    Column oColumn = oSSInfo[i];
                    if (oColumn == null || !oColumn.Visible) continue;

                    string SICol = oColumn.SIcol;
                    string sValue = oSmartObject.GetAttrValue(SICol);

                    // SubItems[0] is the item's own text, so the first visible column overwrites
                    // it; with visible slots 0, 2 and 5 those columns fill SubItems 0, 1 and 2. A
                    // row with fewer subitems throws, and the catch leaves the remaining cells as
                    // they were.
                    updatedRow.SubItems[pos++].Text = sValue;
                }
            }
            catch (System.Exception oException)
            {
                SmartUtil.LogException(oException);
            }
        }

        /// <summary>
        /// Convenience overload that adds the row without a group.
        /// </summary>
        public static ListViewItem AddToList(SmartObject oSmartObject, ListView oListView, SSInfo oSSInfo, bool bAllowDuplicate)
        {
            ListViewItem itemx = null;

            try
            {
                itemx = AddToList(oSmartObject, oListView, oSSInfo, bAllowDuplicate, null);
            }
            catch (System.Exception oException)
            {
                SmartUtil.LogException(oException);
            }
            return itemx;
        }

        /// <summary>
        /// Adds a new row for the record or, when bAllowDuplicate is false and a row with the same
        /// Id exists, refreshes that row's Tag, check state and non-first cells in place and
        /// returns it without moving, selecting or regrouping it.
        /// </summary>
        public static ListViewItem AddToList(SmartObject oSmartObject, ListView oListView, SSInfo oSSInfo, bool bAllowDuplicate, ListViewGroup oListViewGroup)
        {
            ListViewItem itemx = null;
            int lastColIndex = 0;
            try
            {
                if (!bAllowDuplicate)
                {
                    // A record with an empty Id never matches, because GetContactFromListView
                    // skips rows with empty Ids, so such records are appended as new rows even
                    // when duplicates are not allowed.
                    int idx = GetContactFromListView(oListView, oSmartObject.Id);
                    if (idx != -1)
                    {
                        itemx = oListView.Items[idx];
                        itemx.Checked = oSmartObject.IsSelected;
                        itemx.Tag = oSmartObject;
                        UpdateColumnValues(oSmartObject, itemx, oSSInfo);
                        return itemx;
                    }
                }
                lastColIndex = oSSInfo.LastColumnIndex;
                // Flag stored by InitListStyle; a null list Tag converts to false, meaning append
                // at the end.
                bool bInsertItemAtTopOfList = Convert.ToBoolean(oListView.Tag);
                // With no visible column no row is created and the method returns null.
                for(int i = 0; i <= lastColIndex; i++)
                {
                    Column col = oSSInfo[i];
                    if (col == null || !col.Visible) continue;

                    string columnDataValue = oSmartObject.GetAttrValue(col.SIcol); 

                    // The first visible column creates the row.
                    if (itemx == null)
                    {
                        if (bInsertItemAtTopOfList) itemx = oListView.Items.Insert(0, columnDataValue);
                        else itemx = oListView.Items.Insert(oListView.Items.Count, columnDataValue);

                        // Rows for records without an Id get no Tag and stay unchecked, so
                        // GetContactFromListView, CheckAll and the record getters ignore them.
                        if (!string.IsNullOrEmpty(oSmartObject.Id))
                        {
                            itemx.Tag = oSmartObject;
                            itemx.Checked = oSmartObject.IsSelected;
                        }
                    }
                    else
                    {
                        itemx.SubItems.Add(columnDataValue);
                    }
                }
                // Top-inserted rows are always scrolled into view, focused and selected; appended
                // rows only when SSInfo asks for the last record to be selected.
                if (oSSInfo.HasSelectLastRecord && !bInsertItemAtTopOfList)
                {
                    itemx.EnsureVisible();
                    itemx.Focused = true;
                    itemx.Selected = true;
                }
                else if (bInsertItemAtTopOfList)
                {
                    itemx.EnsureVisible();
                    itemx.Focused = true;
                    itemx.Selected = true;
                }

                // Group membership is set last and only reached for newly created rows.
                if (oListViewGroup != null)
                {
                    itemx.Group = oListViewGroup;
                }
            }
            catch (System.Exception oException)
            {
                SmartUtil.LogException(oException);
            }
            return itemx;
        }
        #endregion

        /// <summary>
        /// Returns the index of the first row whose non-empty record Id equals ContactId, or -1;
        /// rows with a null record or empty Id are skipped. A null ContactId throws at the first
        /// non-empty Id, which is logged and also yields -1.
        /// </summary>
        public static int GetContactFromListView(ListView oListView, string ContactId)
        {
            int index = -1;
            try
            {
                foreach (ListViewItem item in oListView.Items)
                {
                    SmartObject oRecord = (SmartObject)item.Tag;
                    if (SmartObject.IsNull(oRecord)) continue;
                    if (oRecord.Id.Length == 0)
                    {
                        continue;
                    }
                    if (ContactId.Equals(oRecord.Id))
                    {
                        index = item.Index;
                        break;
                    }
                }
            }
            catch (System.Exception oException)
            {
                SmartUtil.LogException(oException);
            }
            return index;
        }

        /// <summary>
        /// Reads the comma-separated column ids saved under oSSInfo.Id and marks each matching
        /// column visible; columns not listed keep their current visibility and unknown ids are
        /// ignored.
        /// </summary>
        private static void LoadVisibleColumnIds(ref SSInfo oSSInfo)
        {
            try
            {
                string columnIds = Setting.GetOption(oSSInfo.Id);
                if (!string.IsNullOrEmpty(columnIds))
                {
                    // RemoveEmptyEntries drops the trailing empty piece that SaveVisibleColumnIds
                    // leaves, e.g. "3,7," yields ids 3 and 7.
                    string[] ids = columnIds.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    int[] iIds = new int[ids.Length];
                    // Every id is parsed before any column changes, so one non-numeric entry
                    // throws here and the catch leaves all columns untouched.
                    for (int i = 0; i < ids.Length; i++)
                    {
                        iIds[i] = Convert.ToInt32(ids[i]);
                    }
                    foreach (int iId in iIds)
                    {
                        Column oColumn = oSSInfo.GetSIColumn(iId);
                        if (oColumn != null) oColumn.Visible = true;
                    }
                }
            }
            catch (System.Exception oException)
            {
                SmartUtil.LogException(oException);
            }
        }

        /// <summary>
        /// Enterprise-check columns become mandatory and visible in the enterprise view and are
        /// deleted from SSInfo otherwise; product-check columns become visible when the contact
        /// product property exists and are deleted otherwise. A column with both flags follows only
        /// the enterprise rule.
        /// </summary>
        private static void SetCustomizableValues(ref SSInfo oSSInfo)
        {
            try
            {
                // The upper bound is read once, before any DeleteSIColumn call in the loop.
                int lastColIndex = oSSInfo.LastColumnIndex;

                for (int i = 0; i <= lastColIndex; i++)
                {
                    Column col = oSSInfo[i];
                    if (col == null) continue;
                    if (col.EnterpriseCheck)
                    {
                        if (SIManager.Instance.IsEnterpriseView)
                        {
                            col.Mandatory = true;
                            col.Visible = true;
                        }
                        else oSSInfo.DeleteSIColumn(col.Id);
                        continue;
                    }
                    if (col.SOEZDCheck)
                    {
                        if (SIManager.Instance.HasContactProductProp) col.Visible = true;
                        else oSSInfo.DeleteSIColumn(col.Id);
                        continue;
                    }
                }

            }
            catch (System.Exception oException)
            {
                SmartUtil.LogException(oException);
            }
        }


        /// <summary>
        /// Writes the ids of the checked items, whose Tags must be Column objects, as a
        /// comma-separated string with a trailing comma such as "3,7," under oSSInfo.Id, the same
        /// key LoadVisibleColumnIds reads.
        /// </summary>
        public static void SaveVisibleColumnIds(ref ListView oListView, ref SSInfo oSSInfo)
        {
            try
            {
                int[] iVisibleIds = new int[oListView.CheckedItems.Count];
                int i = 0;
                foreach (ListViewItem item in oListView.CheckedItems)
                {
                    if (item.Checked)
                    {
                        Column col = (Column)item.Tag;
                        iVisibleIds[i++] = col.Id;
                    }
                }
                string visibleIds = string.Empty;
                foreach (int iId in iVisibleIds)
                {
                    visibleIds += Convert.ToString(iId) + ",";
                }
                Setting.SetOption(oSSInfo.Id, visibleIds);

            }
            catch (System.Exception oException)
            {
                SmartUtil.LogException(oException);
            }
        }

        /// <summary>
        /// Checks every row whose record Id matches a contact in oSelectedContacts and clears every
        /// row matching oUnSelectedContacts, updating both the checkbox and the record's
        /// IsSelected. The unselected pass runs second, so a contact in both arrays ends unchecked.
        /// Each contact scans every row, so cost grows with contacts times rows.
        /// </summary>
        public static void SetItemState(ref SmartObjectArray oSelectedContacts, ref SmartObjectArray oUnSelectedContacts, ref ListView listView)
        {
            try
            {
                if (oSelectedContacts != null)
                {
                    for (int i = 0; i < oSelectedContacts.Count; i++)
                    {
                        SmartObject oContact = oSelectedContacts.GetAt(i);
                        if (oContact == null) continue;

                        string id = oContact.Id;
                        foreach (ListViewItem item in listView.Items)
                        {
                            SmartObject record = (SmartObject)item.Tag;
                            if (record == null) continue;
                            
                            if (id.Equals(record.Id))
                            {
                                record.IsSelected = true;
                                item.Checked = true;
                            }
                        }
                    }
                }
                if (oUnSelectedContacts != null)
                {
                    for (int i = 0; i < oUnSelectedContacts.Count; i++)
                    {
                        SmartObject oContact = oUnSelectedContacts.GetAt(i);
                        if (oContact == null) continue;

                        string id = oContact.Id;
                        foreach (ListViewItem item in listView.Items)
                        {
                            SmartObject record = (SmartObject)item.Tag;
                            if (record == null) continue;

                            if (id.Equals(record.Id))
                            {
                                record.IsSelected = false;
                                item.Checked = false;
                            }
                        }
                    }
                }
            }
            catch (System.Exception oException)
            {
                SmartUtil.LogException(oException);
            }
        }

        #region Private Functions
        /// <summary>
        /// The first visible column is left alone because it holds the item text. Each cell is
        /// replaced by removing and then inserting at the same index, so the item must already
        /// have a subitem at every visible position.
        /// </summary>
        private static void UpdateColumnValues(SmartObject oSmartObject, ListViewItem olvItem, SSInfo oSSInfo)
        {
             try
            {
                int lastColumnIndex = oSSInfo.LastColumnIndex;
                int pos = 0;
                for (int i = 0; i <= lastColumnIndex; i++)
                {
                    Column col = oSSInfo[i];
                    if (col == null || !col.Visible) continue; 
                    if (pos == 0) { pos++; continue; }

                    string SICol = col.SIcol;
                    string sValue = oSmartObject.GetAttrValue(SICol);
                    // Example: with visible slots 0, 2 and 5, slot 0 is skipped and slots 2 and 5
                    // replace SubItems 1 and 2; a row with too few subitems throws at RemoveAt and
                    // the catch leaves later cells unchanged.
                    olvItem.SubItems.RemoveAt(pos);
                    
                    ListViewItem.ListViewSubItem subItem = new ListViewItem.ListViewSubItem();
                    subItem.Text = sValue;
                    olvItem.SubItems.Insert(pos, subItem);
                    pos++;
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }
        #endregion


        /// <summary>
        /// Highlights or restores the cells of ChangeBackground columns for one row. SubItems is
        /// indexed by the SSInfo slot i, not by visible position, and the color restored is the
        /// row's BackColor at the time of this call.
        /// </summary>
        public static void UpdateCellBackground(ListViewItem lstviewitem, SSInfo oSSInfo, bool b_ChangeBG)
        {
            try
            {
                int lastColIndex = oSSInfo.LastColumnIndex;
                for (int i = 0; i <= lastColIndex; i++)
                {
                    Column col = oSSInfo[i];
                    if (col == null || !col.Visible) continue;

                    // Remember the original colors for the name/folder.
                    lstviewitem.SubItems[i].Tag = lstviewitem.BackColor;
                    if (col.ChangeBackground)
                    {
                        if (b_ChangeBG)
                        {
                            // We need to set UseItemStyleForSubItems to false in the item,
                            // else we can't set the color of the row.
                            lstviewitem.UseItemStyleForSubItems = false;
                            lstviewitem.SubItems[i].BackColor = SmartPostColor.Yellow;
                            lstviewitem.Selected = false;
                        }
                        else
                        {
                            // Reset USIFSI to true, and grab the saved color.
                            lstviewitem.UseItemStyleForSubItems = true;
                            lstviewitem.SubItems[i].BackColor = (System.Drawing.Color)lstviewitem.SubItems[i].Tag;
                            lstviewitem.Selected = false;
                        }
                    }
                    else
                    {
                        //To retain the old value
                        lstviewitem.SubItems[i].BackColor = (System.Drawing.Color)lstviewitem.SubItems[i].Tag;
                    }
                }
            }
            catch (System.Exception oException)
            {
                SmartUtil.LogException(oException);
            }
        }
        
    }
}
