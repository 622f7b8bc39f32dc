/*
 * Sets up a details-style WinForms ListView from the column layout held in an SSInfo, then keeps
 * its rows in step with SmartObject records. Each row stores its SmartObject in the item's Tag,
 * and every lookup, collection and check-state method reads records back from that Tag and matches
 * them by Id. InitListView must run first: it trims enterprise-only columns, applies the style
 * (storing the insert-at-top flag in the ListView's own Tag, which AddToList later reads) and
 * builds the headers. Row cells are filled in visible-column order, so the same SSInfo should be
 * used for setup, AddToList and UpdateList. Most methods catch any exception, log it through
 * Util.LogException and return an empty or default result.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Collections.Generic;

namespace Tortaza.SmartOffice.Client.SmartExportPro
{
    class UIHelper
    {
        /// <summary>
        /// Builds the caption by appending the title to the configured application name. For
        /// example, name "Export" and title "Contacts" give "Export: Contacts". An empty name
        /// returns Title exactly as passed, even when it is null, and a null or empty title returns
        /// the bare name.
        /// </summary>
        public static string GetFormCaption(string Title)
        {
            string sCaption = ConfigManager.Instance.AppName;
            if (sCaption.Length == 0)
            {
                return Title;              
            }

            if (!string.IsNullOrEmpty(Title))
            {
                sCaption += ": " + Title;
            }
            return sCaption;
        }

        /// <summary>
        /// Rebuilds the headers from scratch by walking column slots 0 through LastColumnIndex
        /// inclusive. Null slots and hidden columns add no header, so header positions match the
        /// visible-column order used when row cells are filled.
        /// </summary>
        public static void InitListColumns(ListView oListView, SSInfo oSSInfo)
        {
            try
            {
                oListView.Columns.Clear();
                Column oColumn = null;
                int iColumnAlign = -1;
                HorizontalAlignment hAlign;
                int LastColumnIndex = oSSInfo.LastColumnIndex;
                for (int i = 0; i <= LastColumnIndex; ++i)
                {
                    oColumn = oSSInfo[i];
                    if (oColumn != null)
                    {
                        iColumnAlign = oColumn.Align;
                        // The sign of Align chooses the alignment: 0 centers, any positive value
                        // right-aligns and any negative value left-aligns. For example, Align = -1
                        // gives Left.
                        hAlign = (iColumnAlign == 0) ? HorizontalAlignment.Center : ((iColumnAlign > 0) ? HorizontalAlignment.Right : HorizontalAlignment.Left);
                        if (oColumn.Visible && oColumn != null && oColumn.Visible)
                        {
                            // Convert.ToInt16 throws when Width does not fit a 16-bit value, which
                            // ends the loop in the catch with only the earlier headers added. The
                            // column type is kept in the header's Tag.
                            oListView.Columns.Add(oColumn.Caption, Convert.ToInt16(oColumn.Width), hAlign).Tag = oColumn.ColumnType;
                        }
                    }
                }
            }
            catch (Exception err)
            {
                Util.LogException(err);
            }
        }

        /// <summary>
        /// Applies the per-layout display settings: checkboxes only when the layout is a check
        /// list, plus grid lines, details view and whole-row selection.
        /// </summary>
        public static void InitListStyle(ListView oListView, SSInfo oSSInfo)
        {
            try
            {
                oListView.CheckBoxes = oSSInfo.HasCheckListView;
                oListView.GridLines = true;
                oListView.View = View.Details;
                oListView.FullRowSelect = true;
                // The ListView's Tag is reused to carry the insert-at-top flag. AddToList converts
                // it back with Convert.ToBoolean, so this must run before any rows are added.
                oListView.Tag = oSSInfo.InsertItemAtTopOfList;

                if (oSSInfo.Sortable)
                {
                    oListView.HeaderStyle = ColumnHeaderStyle.Clickable;
                    // A new ListViewSorter is attached, and headers made clickable, only for
                    // sortable layouts.
                    oListView.ListViewItemSorter = new ListViewSorter();
                }
                else
                {
                    oListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
                }
            }
            catch (Exception err)
            {
                Util.LogException(err);
            }
        }

        /// <summary>
        /// Runs setup in the required order. Columns are adjusted for the user's role first, so the
        /// style and headers reflect only the columns that remain. The caller's SSInfo is changed
        /// by that role step.
        /// </summary>
        public static void InitListView(ListView oListView, ref SSInfo oSSInfo)
        {
            SetCustomizableValues(ref oSSInfo);

            InitListStyle(oListView, oSSInfo);
            InitListColumns(oListView, oSSInfo);
        }

        /// <summary>
        /// Checks/UnChecks the records in the listview
        /// </summary>
        /// <param name="lvList"></param>
        /// <param name="bCheckAll"></param>
        public static void CheckAll(ListView lvList, bool bCheckAll)
        {
            try
            {
                // Only rows whose Tag holds something change; rows without a Tag keep their
                // current check state.
                foreach (ListViewItem olvItem in lvList.Items)
                {
                    if (olvItem.Tag != null)
                    {
                        olvItem.Checked = bCheckAll;
                    }
                }
            }
            catch (Exception err)
            {
                Util.LogException(err);
            }
        }

        /// <summary>
        /// Reads the ListView's CheckedItems and returns their records in that order. Rows whose
        /// record fails SmartObject.IsNull's test are skipped, and an exception, such as a Tag that
        /// is not a SmartObject, returns whatever was gathered so far.
        /// </summary>
        public static SmartObjectArray GetSelectedRecords(ListView oListView)
        {
            SmartObjectArray oArray = new SmartObjectArray("");            
            try
            {
                SmartObject oSmartObject;
                foreach (ListViewItem olvItem in oListView.CheckedItems)
                {
                    oSmartObject = ((SmartObject)olvItem.Tag);
                    if (!SmartObject.IsNull(oSmartObject))
                    {
                        oArray.Add(oSmartObject);
                    }
                }
            }
            catch (Exception err)
            {
                Util.LogException(err);
            }
            return oArray;
        }

        /// <summary>
        /// Scans every row in list order and collects the records of rows that are not checked,
        /// with the same null skipping and partial result on an exception as the other collectors.
        /// </summary>
        public static SmartObjectArray GetUnSelectedRecords(ListView oListView)
        {
            SmartObjectArray oArray = new SmartObjectArray("");
            try
            {
                SmartObject oSmartObject;
                foreach (ListViewItem olvItem in oListView.Items)
                {
                    if (!olvItem.Checked)
                    {
                        oSmartObject = ((SmartObject)olvItem.Tag);
                        if (!SmartObject.IsNull(oSmartObject))
                        {
                            oArray.Add(oSmartObject);
                        }
                    }                    
                }
            }
            catch (Exception err)
            {
                Util.LogException(err);
            }
            return oArray;
        }

        /// <summary>
        /// Collects the record of every row in list order, whatever its check state, skipping rows
        /// whose Tag holds no record.
        /// </summary>
        public static SmartObjectArray GetAllRecords(ListView oListView)
        {
            SmartObjectArray oArray = new SmartObjectArray("");
            try
            {
                SmartObject oSmartObject;
                foreach (ListViewItem olvItem in oListView.Items)
                {
                    oSmartObject = ((SmartObject)olvItem.Tag);
                    if (!SmartObject.IsNull(oSmartObject))
                    {
                        oArray.Add(oSmartObject);
                    }
                }
            }
            catch (Exception err)
            {
                Util.LogException(err);
            }
            return oArray;
        }

        /// <summary>
        /// Gathers checked rows by scanning every item in list order and testing Checked, rather
        /// than reading CheckedItems as GetSelectedRecords does.
        /// </summary>
        public static SmartObjectArray GetCheckedRecords(ListView oListView)
        {
            SmartObjectArray oArray = new SmartObjectArray("");
            try
            {
                SmartObject oSmartObject;
                foreach (ListViewItem olvItem in oListView.Items)
                {
                    if (olvItem.Checked)
                    {
                        oSmartObject = ((SmartObject)olvItem.Tag);
                        if (!SmartObject.IsNull(oSmartObject))
                        {
                            oArray.Add(oSmartObject);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                Util.LogException(err);
            }
            return oArray;
        }

        /// <summary>
        /// Projects the records from GetAllRecords to their Ids, one slot per record in list order.
        /// An empty list gives an empty array.
        /// </summary>
        public static string[] GetAllRecordIds(ListView oListView)
        {
            SmartObjectArray allRecords = GetAllRecords(oListView);
            string[] sIds = new string[allRecords.Count];
            for (int i = 0; i < allRecords.Count; i++)
            {
                sIds[i] = allRecords.GetAt(i).Id;
            }
            return sIds;
        }

        /// <summary>
        /// Projects the records from GetCheckedRecords to their Ids in list order. Rows that are
        /// checked but have no record contribute no slot.
        /// </summary>
        public static string[] GetCheckedRecordIds(ListView oListView)
        {
            SmartObjectArray oRecordsColl = GetCheckedRecords(oListView);
            string[] sIds = new string[oRecordsColl.Count];
            for (int i = 0; i < oRecordsColl.Count; i++)
            {
                sIds[i] = oRecordsColl.GetAt(i).Id;
            }
            return sIds;
        }

        /// <summary>
        /// Returns the index of the record if it exists in the ListView
        /// </summary>
        /// <param name="oRecord"></param>
        /// <returns>-1: If it does not exists in the ListView</returns>
        public static int GetRecordIndex(ListView oListView, SmartObject oRecord)
        {
            // A null record, no Id match and any exception all leave the result at -1, and an
            // exception here is not logged. Ids are compared with ==, and the first matching row
            // wins.
            int iIndex = -1;
            try
            {
                if (SmartObject.IsNull(oRecord))
                {
                    return iIndex;
                }

                SmartObject oSmartObject = null;
                foreach (ListViewItem olvItem in oListView.Items)
                {
                    oSmartObject = (SmartObject)olvItem.Tag;
                    if ((!SmartObject.IsNull(oSmartObject)) && (oSmartObject.Id == oRecord.Id))
                    {
                        iIndex = olvItem.Index;
                        break;
                    }
                }
            }
            catch (Exception)
            {
                iIndex = -1;
            }
            return iIndex;
        }

        public static void DeleteAt(ListView oListView, int index)
        {
            try
            {
                // Out-of-range indexes are ignored. For example, with 3 rows only indexes 0 to 2
                // go on.
                if (index < 0 || index > oListView.Items.Count - 1)
                {
                    return;
                }

                int iSelectableIndex = -1;
                ListViewItem olvItem = oListView.Items[index];
                if (olvItem == null)
                {
                    return;
                }

                iSelectableIndex = olvItem.Index;
                olvItem.Remove();

                // After the removal, the row just above the deleted one is selected. For example,
                // deleting index 2 selects the item now at index 1, and deleting index 0 selects
                // nothing.
                if ((oListView.Items.Count > 0) && (iSelectableIndex > 0))
                {
                    oListView.Items[iSelectableIndex - 1].Selected = true;
                }
            }
            catch (Exception err)
            {
                Util.LogException(err);
            }
        }

        /// <summary>
        /// Returns the first row's record whose Id equals ContactId, scanning rows in order, or
        /// null when none matches or the scan fails.
        /// </summary>
        public static SmartObject GetContact(ListView oListView, string ContactId)
        {
            SmartObject oSmartObject = null;

            try
            {
                foreach (ListViewItem olvItem in oListView.Items)
                {
                    SmartObject oItemObject = ((SmartObject)olvItem.Tag);
                    if (!SmartObject.IsNull(oItemObject))
                    {
                        if (oItemObject.Id.Equals(ContactId))
                        {
                            oSmartObject = oItemObject;
                            break;
                        }
                    }
                }               
            }
            catch (Exception err)
            {
                Util.LogException(err);
            }

            return (oSmartObject); 
        }

        /// <summary>
        /// Rewrites the cell texts of an existing row in place. The row is found by Id through
        /// GetContactFromListView, and a record not shown in the list is ignored.
        /// </summary>
        public static void UpdateList(SmartObject oSmartObject, ListView oListView, SSInfo oSSInfo)
        {
            try
            {
                ListViewItem olvItem = null;
                int index = GetContactFromListView(oListView, oSmartObject.Id);
                if (index == -1)
                {
                    return;
                }
                olvItem = oListView.Items[index];

                Column oColumn = null;
                string sAttribute = string.Empty;
                string sValue = string.Empty;
                int LastColumnIndex = oSSInfo.LastColumnIndex;
                int iSub = 0;
                for (int i = 0; i <= LastColumnIndex; ++i)
                {
                    oColumn = oSSInfo[i];
                    if ((oColumn != null) && (oColumn.Visible))
                    {                        
                        sAttribute = oColumn.SIcol;
                        sValue = oSmartObject.GetAttrValue(sAttribute);
                        // The subitem index advances only for visible columns, so iSub 0 is the
                        // row text. A row built from a different layout can have fewer subitems,
                        // and an index past its end throws and is logged, leaving the earlier
                        // cells updated.
                        olvItem.SubItems[iSub++].Text = sValue;
                    }
                }
            }
            catch (Exception err)
            {
                Util.LogException(err);
            }
        }

        /// <summary>
        /// Adds a row without a group. The five-argument overload logs its own exceptions.
        /// </summary>
        public static ListViewItem AddToList(SmartObject oSmartObject, ListView oListView, SSInfo oSSInfo, bool bAllowDuplicate)
        {
            ListViewItem olvItem = null;
            try
            {
                olvItem = AddToList(oSmartObject, oListView, oSSInfo, bAllowDuplicate, null/* ListViewGroup*/);
            }
            catch (Exception err)
            {
                Util.LogException(err);
            }
            return (olvItem);
        }

        /// <summary>
        /// Adds the given SmartObject to the ListView
        /// </summary>
        /// <param name="oSmartObject">SmartObject of the record to be added to the ListView</param>
        /// <param name="oListView">ListView object</param>
        /// <param name="bAllowDuplicate">True to allow duplicate values</param>
        /// <returns></returns>
        public static ListViewItem AddToList(SmartObject oSmartObject, ListView oListView, SSInfo oSSInfo, bool bAllowDuplicate, ListViewGroup oListViewGroup)
        {
            ListViewItem olvItem = null;            

            int loopCnt = 0;
            try
            {                
                // When duplicates are not allowed, an existing row with the same Id is refreshed
                // and returned instead of adding a new one. Its check state follows IsSelected and
                // its cells are rewritten by UpdateColumnValues.
                if (!bAllowDuplicate)
                {
                    int index = GetContactFromListView(oListView, oSmartObject.Id);
                    if (index != -1)
                    {
                        olvItem = oListView.Items[index];
                        olvItem.Checked = oSmartObject.IsSelected;
                        UpdateColumnValues(oSmartObject, olvItem, oSSInfo);
                        return olvItem;
                    }
                }

                Column oColumn = null;
                string sAttribute = string.Empty;
                string sValue = string.Empty;
                loopCnt = oSSInfo.LastColumnIndex;
                // Reads the flag stored by InitListStyle. A null Tag converts to false, so rows
                // are then appended at the bottom.
                bool bInsertAtTop = Convert.ToBoolean(oListView.Tag);
                for (int i = 0; i <= loopCnt; ++i)
                {
                    oColumn = oSSInfo[i];
                    if ((oColumn != null) && (oColumn.Visible))
                    {
                        sAttribute = oColumn.SIcol;
                        sValue = oSmartObject.GetAttrValue(sAttribute);
                        // Only the first visible column creates the row. Each later visible column appends one
                        // subitem, so subitem order follows the order of the visible columns.
                        if (olvItem == null)
                        {
                            if (bInsertAtTop)
                            {
                                olvItem = oListView.Items.Insert(0, sValue);
                            }
                            else
                            {
                                olvItem = oListView.Items.Insert(oListView.Items.Count, sValue);
                            }
                            // Only a record with a non-empty Id is attached to the row. A record
                            // without an Id still gets a row, but every Tag-based lookup here
                            // skips that row, and its check state is not set from IsSelected.
                            if (!string.IsNullOrEmpty(oSmartObject.Id))
                            {
                                olvItem.Tag = oSmartObject;
                                olvItem.Checked = oSmartObject.IsSelected;
                            }
                        }
                        else
                        {
                            olvItem.SubItems.Add(sValue);
                        }
                    }
                }
                // A new row is scrolled into view, focused and selected when it went to the top,
                // or when it was appended at the bottom and the layout asks to select the last
                // record. With no visible columns no row is created and null is returned, through
                // the catch when one of these branches touches the item.
                if (oSSInfo.HasSelectLastRecord && !bInsertAtTop)
                {
                    olvItem.EnsureVisible();
                    olvItem.Focused = true;
                    olvItem.Selected = true;                    
                }
                else if (bInsertAtTop)
                {
                    olvItem.EnsureVisible();
                    olvItem.Focused = true;
                    olvItem.Selected = true;
                }
                if (oListViewGroup != null)
                {
                    // The group is assigned last, once the row exists.
                    olvItem.Group = oListViewGroup;
                }
            }
            catch (Exception err)
            {
                Util.LogException(err);
            }
            return (olvItem);
        }

        /// <summary>
        /// Returns the index of the first row whose record has a non-empty Id equal to ContactId,
        /// or -1. The comparison calls ContactId.Equals, so a null ContactId throws once a tagged
        /// row is reached, and the logged result is -1.
        /// </summary>
        public static int GetContactFromListView(ListView oListView, string ContactId)
        {
            int retIndex = -1;

            try
            {
                SmartObject oSmartObject = null;
                foreach (ListViewItem olvItem in oListView.Items)
                {
                    oSmartObject = ((SmartObject)olvItem.Tag);
                    if ((!SmartObject.IsNull(oSmartObject)) && (oSmartObject.Id.Length > 0))
                    {
                        if (ContactId.Equals(oSmartObject.Id))
                        {
                            retIndex = olvItem.Index;
                            break;
                        }
                    }
                }               
            }
            catch (Exception err)
            {
                Util.LogException(err);
            }

            return retIndex;            
        }

        /// <summary>
        /// Enterprise-only columns are forced visible and mandatory for enterprise users, and are
        /// deleted from the layout for everyone else.
        /// </summary>
        private static void SetCustomizableValues(ref SSInfo oSSInfo)
        {
            try
            {
                Column oColumn = null;
                int LastColumnIndex = oSSInfo.LastColumnIndex;
                // The upper bound is read once, before any DeleteSIColumn call, and the null check
                // skips slots that the indexer returns as null.
                for (int i = 0; i <= LastColumnIndex; ++i)
                {
                    oColumn = oSSInfo[i];
                    if ((oColumn != null) && (oColumn.EnterpriseCheck))
                    {
                        //Remove the column if user Role is not Enterprise
                        if (SIHelper.Instance.HasUserRole(Convert.ToString((int)UserType.Enterprise)))
                        {
                            oColumn.Mandatory = true;
                            oColumn.Visible = true;
                        }
                        else
                        {
                            oSSInfo.DeleteSIColumn(oColumn.Id);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                Util.LogException(err);
            }
        }

        public static void SaveVisibleColumnIds(ref ListView oListView, ref SSInfo oSSInfo)
        {
            try
            {
                // Holds one slot per checked item. Each checked row is expected to carry a Column
                // in its Tag, and that column's Id is stored in checked order, while a Tag that is
                // not a Column throws and is logged.
                int[] iCols = new int[oListView.CheckedItems.Count];
                int index = 0;
                foreach (ListViewItem olvItem in oListView.CheckedItems)
                {
                    if (olvItem.Checked)
                    {
                        Column oColumn = (Column)olvItem.Tag;
                        iCols[index++] = oColumn.Id;
                    }
                }
            }
            catch (Exception err)
            {
                Util.LogException(err);
            }
        }

        /// <summary>
        /// Pushes a selection state onto the list by Id. Rows matching an entry in
        /// oSelectedContacts are checked and marked IsSelected, then rows matching
        /// oUnSelectedContacts are cleared. Because the unselected pass runs second, an Id present
        /// in both arrays ends up unchecked. Each entry scans all rows, so the cost is entries
        /// times rows.
        /// </summary>
        public static void SetItemState(ref SmartObjectArray oSelectedContacts, ref SmartObjectArray oUnSelectedContacts, ref ListView listView)
        {
            try
            {
                if (oSelectedContacts != null)
                {
                    for (int i = 0; i < oSelectedContacts.Count; i++)
                    {
                        SmartObject oSOCont = oSelectedContacts.GetAt(i);
                        if (oSOCont == null)
                        {
                            continue;
                        }
                        string contID = oSOCont.Id;
                        foreach (ListViewItem olvItem in listView.Items)
                        {
                            SmartObject oSO = (SmartObject)olvItem.Tag;
                            // Unlike the other lookups, this tests the Tag for null directly and
                            // does not skip empty Ids. Every matching row is updated, not just the
                            // first.
                            if ((oSO != null) && (contID.Equals(oSO.Id)))
                            {
                                oSO.IsSelected = true;
                                olvItem.Checked = true;
                            }
                        }
                    }
                }

                if (oUnSelectedContacts != null)
                {
                    for (int i = 0; i < oUnSelectedContacts.Count; i++)
                    {
                        SmartObject oSOCont = oUnSelectedContacts.GetAt(i);
                        if (oSOCont == null)
                        {
                            continue;
                        }

                        string contID = oSOCont.Id;
                        foreach (ListViewItem olvItem in listView.Items)
                        {
                            SmartObject oSO = (SmartObject)olvItem.Tag;
                            if ((oSO != null) && (contID.Equals(oSO.Id)))
                            {
                                oSO.IsSelected = false;
                                olvItem.Checked = false;
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                Util.LogException(err);
            }
        }

        /// <summary>
        /// Refreshes a duplicate row's cells in visible-column order by replacing its subitems.
        /// </summary>
        private static void UpdateColumnValues(SmartObject oSmartObject, ListViewItem olvItem, SSInfo oSSInfo)
        {
            try
            {
                int LastColumnIndex = oSSInfo.LastColumnIndex;
                // The first visible column is skipped because the row text (subitem 0) is left as
                // it is, so the first column's value is not refreshed on a duplicate add.
                int iSub = -1;
                for (int j = 0; j <= LastColumnIndex; ++j)
                {
                    Column oColumn = oSSInfo[j];
                    if ((oColumn != null) && (oColumn.Visible))
                    {
                        iSub++;
                        if (iSub == 0)
                        {
                            continue;
                        }
                        string sAttribute = oColumn.SIcol;
                        string sValue = oSmartObject.GetAttrValue(sAttribute);
                        // Each cell is replaced by removing the subitem at iSub and inserting a
                        // new one at the same position, which keeps later subitems where they are.
                        // An iSub past the row's last subitem throws and stops the refresh, with a
                        // log entry.
                        olvItem.SubItems.RemoveAt(iSub);
                        ListViewItem.ListViewSubItem subItem = new ListViewItem.ListViewSubItem();
                        subItem.Text = sValue;
                        olvItem.SubItems.Insert(iSub, subItem);
                    }
                }
            }
            catch (Exception err)
            {
                Util.LogException(err);
            }
        }
    }
}
