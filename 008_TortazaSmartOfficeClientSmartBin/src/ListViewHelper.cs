using System;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartBinder
{
    /// <summary>
    /// The list helpers SmartBinder's forms call: ListViewHeaderClick (sort arrows and order) is
    /// 018's ListViewHelper, compiled into this part; ListViewItemChecked is SmartBinder's own.
    /// </summary>
    internal class ListViewHelper : SmartExportPro.ListViewHelper
    {
        /// <summary>
        /// In a single-check list (SSInfo.SingleCheck) checking a row unchecks every other row.
        /// </summary>
        public static void ListViewItemChecked(ListView listview, ItemCheckedEventArgs e, SSInfo ssinfo)
        {
            try
            {
                if (ssinfo == null || !ssinfo.SingleCheck || !e.Item.Checked)
                    return;
                foreach (ListViewItem item in listview.CheckedItems)
                {
                    if (item != e.Item)
                        item.Checked = false;
                }
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
        }
    }
}
