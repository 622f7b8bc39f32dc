/*
 * Orders ListViewItems by the text of one sub item column. It chooses text, numeric or date
 * comparison from the Column.eColumnType stored in that column header's Tag. The caller sets
 * SortColumn and Order before a sort; Descending negates each result and None makes every pair
 * equal. Any failure during a comparison is logged and the pair counts as equal, so a bad cell
 * leaves that pair unordered instead of ending the sort.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Tortaza.SmartOffice.Client.SmartPost.Util;

namespace Tortaza.SmartOffice.Client.SmartPost
{
    internal class ListViewSorter : System.Collections.IComparer
    {
        private int ColumnToSort;
        private SortOrder OrderOfSort;
        private System.Collections.CaseInsensitiveComparer ObjectCompare;

        public int SortColumn
        {
            get
            {
                return ColumnToSort;
            }
            set
            {
                ColumnToSort = value;
            }
        }

        public SortOrder Order
        {
            get
            {
                return OrderOfSort;
            }
            set
            {
                OrderOfSort = value;
            }
        }

        public ListViewSorter()
        {
            ColumnToSort = 0;
            OrderOfSort = SortOrder.None;
            ObjectCompare = new System.Collections.CaseInsensitiveComparer();
        }
        /// <summary>
        /// Order is not set here, so it keeps the enum default, SortOrder.None, and Compare returns
        /// 0 for every pair until Order is assigned.
        /// </summary>
        public ListViewSorter(int column)
        {
            this.ColumnToSort = column;
            ObjectCompare = new System.Collections.CaseInsensitiveComparer();
        }

        public int Compare(object x, object y)
        {
            int iCompareResult = 0;
            try
            {
                ListViewItem listItemFirst = (ListViewItem)x;
                ListViewItem listItemSec = (ListViewItem)y;

                // An item with too few sub items for the column is treated as equal to any other.
                if (listItemFirst.SubItems.Count <= ColumnToSort ||
                    listItemSec.SubItems.Count <= ColumnToSort)
                {
                    return 0;
                }

                // The header Tag must hold an eColumnType. A null Tag makes the unboxing throw,
                // which the catch turns into 0. A Tag value outside the three types leaves the
                // result at 0.
                Column.eColumnType columnType = (Column.eColumnType)listItemFirst.ListView.Columns[ColumnToSort].Tag;

                if (columnType == Column.eColumnType.TEXT)
                {
                    iCompareResult = ObjectCompare.Compare(
                        listItemFirst.SubItems[ColumnToSort].Text,
                        listItemSec.SubItems[ColumnToSort].Text);
                }

                else if (columnType == Column.eColumnType.VALUE)
                {
                    // Only digits, dots and a minus sign before the first digit are kept, so
                    // thousands separators are dropped. For example, "-1,250.5" sorts as -1250.5.
                    decimal oFirstConverted = GetDecimalValue(listItemFirst.SubItems[ColumnToSort].Text);
                    decimal oSecondConverted = GetDecimalValue(listItemSec.SubItems[ColumnToSort].Text);
                    iCompareResult = ObjectCompare.Compare(oFirstConverted, oSecondConverted);

                }

                else if (columnType == Column.eColumnType.DATE)
                {
                    string sFirst = listItemFirst.SubItems[ColumnToSort].Text;
                    string sSecond = listItemSec.SubItems[ColumnToSort].Text;

                    // An empty cell sorts before any date; when both cells are empty the result is
                    // still -1.
                    if (string.IsNullOrEmpty(sFirst))
                        iCompareResult = -1;
                    else if (string.IsNullOrEmpty(sSecond))
                        iCompareResult = 1;
                    else
                    {
                        // Dashes become slashes before DateTime.Parse, which uses the current
                        // culture. Text that still fails to parse throws, and the pair counts as
                        // equal.
                        sFirst = sFirst.Replace("-", "/");
                        sSecond = sSecond.Replace("-", "/");
                        DateTime dateFirstConverted = DateTime.Parse(sFirst);
                        DateTime dateSecondConverted = DateTime.Parse(sSecond);
                        iCompareResult = ObjectCompare.Compare(dateFirstConverted, dateSecondConverted);
                    }
                }


                if (OrderOfSort == SortOrder.Ascending)
                {
                    return iCompareResult;
                }
                else if (OrderOfSort == SortOrder.Descending)
                {
                    return (-iCompareResult);
                }
                else
                {
                    return 0;
                }
            }

            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Builds a decimal from the digits and dots in the text. A minus sign counts only if it
        /// comes before the first kept character. For example "12-5" gives 125, "(40)" gives 40,
        /// and text with no digits gives 0. Text with two dots, such as "1.2.3", fails
        /// decimal.Parse, which is logged, and the result is 0.
        /// </summary>
        private decimal GetDecimalValue(string text)
        {
            decimal numVal = new decimal();
            try
            {
                string numerals = "9876543210.";
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                bool negative = false;
                foreach (char c in text)
                {
                    if (numerals.Contains(Convert.ToString(c)))
                        sb.Append(c);
                    else if (c == '-' && sb.Length == 0)
                        negative = true;
                }
                // Parsing is skipped when nothing was kept, so numVal stays 0, and negating 0
                // still gives 0.
                if (sb.Length > 0)
                    numVal = decimal.Parse(sb.ToString());
                if (negative)
                    numVal = -numVal;
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return numVal;
        }
    }
}
