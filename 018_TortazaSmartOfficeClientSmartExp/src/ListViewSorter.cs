/*
 * Orders list view rows by one column, choosing a text, number or date comparison from the
 * column's Tag, then reverses or neutralises the result according to the sort order.
 * ListViewHelper sets SortColumn and Order before calling Sort, and the list view then calls
 * Compare for pairs of items. Any exception during a comparison is logged and that pair is treated
 * as equal.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;


namespace Tortaza.SmartOffice.Client.SmartExportPro
{
    class ListViewSorter : IComparer
    {
        private int ColumnToSort;
        private SortOrder OrderOfSort;

        /// <summary>
        /// Compares strings without regard to case, and falls back to the values' own ordering for
        /// the decimal and DateTime cases.
        /// </summary>
        private CaseInsensitiveComparer ObjectCompare;


        public int SortColumn
        {
            set
            {
                ColumnToSort = value;
            }
            get
            {
                return ColumnToSort;
            }
        }

        public SortOrder Order
        {
            set
            {
                OrderOfSort = value;
            }
            get
            {
                return OrderOfSort;
            }
        }
        public ListViewSorter()
        {
            ColumnToSort = 0;

            OrderOfSort = SortOrder.None;

            ObjectCompare = new CaseInsensitiveComparer();
        }
        /// <summary>
        /// Order is left at its default, SortOrder.None, so Compare returns 0 for every pair until
        /// Order is set.
        /// </summary>
        public ListViewSorter(int column)
        {
            ColumnToSort = column;
            ObjectCompare = new CaseInsensitiveComparer();
        }

        public int Compare(Object x, Object y) // IComparer Member
        {
            int compareResult = 0;
            try
            {


                ListViewItem ListItemX;
                ListViewItem ListItemY;

                // Cast the objects to be compared to ListViewItem objects
                ListItemX = (ListViewItem)x;
                ListItemY = (ListViewItem)y;

                if (ListItemX.SubItems.Count <= ColumnToSort || ListItemY.SubItems.Count <= ColumnToSort)
                {
                    //incase list item has custom pagination row on lookup page.
                    return 0;
                }


                // Every column's Tag must hold a Column.eColumnType; any other value throws here
                // and the pair compares as equal. Types the switch does not list keep a result of
                // 0.
                Column.eColumnType ActualColumnType = (Column.eColumnType)ListItemX.ListView.Columns[ColumnToSort].Tag;


                switch (ActualColumnType)
                {

                    case Column.eColumnType.TEXT:

                        compareResult = this.ObjectCompare.Compare(ListItemX.SubItems[ColumnToSort].Text, ListItemY.SubItems[ColumnToSort].Text);
                        break;

                    case Column.eColumnType.VALUE:

                        decimal dValue1 = GetDecimalValue(ListItemX.SubItems[ColumnToSort].Text);
                        decimal dValue2 = GetDecimalValue(ListItemY.SubItems[ColumnToSort].Text);
                        compareResult = ObjectCompare.Compare(dValue1, dValue2);
                        break;

                    case Column.eColumnType.DATE:

                        string dtText1 = ListItemX.SubItems[ColumnToSort].Text;
                        string dtText2 = ListItemY.SubItems[ColumnToSort].Text;

                        // Blank dates sort before filled ones in ascending order: a blank against
                        // a date gives -1, the reverse gives 1, and two blanks give 0.
                        if (!string.IsNullOrEmpty(dtText1) && !string.IsNullOrEmpty(dtText2))
                        {
                            //Hack: If date has "-" separator replace to /
                            dtText1 = dtText1.Replace("-", "/");
                            dtText2 = dtText2.Replace("-", "/");

                            // Compare the two items as a date

                            DateTime dtValue1 = DateTime.Parse(dtText1);

                            // Both parses use the current culture; text that does not parse
                            // throws, is logged, and the pair compares as equal.
                            DateTime dtValue2 = DateTime.Parse(dtText2);

                            compareResult = ObjectCompare.Compare(dtValue1, dtValue2);
                        }
                        else if (string.IsNullOrEmpty(dtText1))
                        {
                            compareResult = string.IsNullOrEmpty(dtText2) ? 0 : -1;
                        }
                        else if (string.IsNullOrEmpty(dtText2))
                        {
                            compareResult = 1;
                        }

                        break;

                }

                // Descending negates the result, and SortOrder.None makes every pair compare as
                // equal.
                if (OrderOfSort == SortOrder.Ascending)
                {
                    return compareResult;
                }
                else if (OrderOfSort == SortOrder.Descending)
                {
                    return (-compareResult);
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
                return 0;
            }

        }


        /// <summary>
        /// Keeps only digits, dots and a minus sign before the first digit, so commas and symbols are
        /// dropped. For example, "-$1,234.50" becomes -1234.50. "1.2.3" fails to
        /// parse and gives 0, as does text with no digits.
        /// </summary>
        private decimal GetDecimalValue(string text)
        {
            // Null text makes the loop throw; the error is logged and 0 is returned. A minus sign
            // after a kept character is dropped, so "12-5" becomes 125.
            decimal dValue = 0;
            try
            {
                string specialChars = "9876543210.";

                StringBuilder sbValues = new StringBuilder();

                foreach (char c in text)
                {
                    if (specialChars.Contains(Convert.ToString(c)))
                        sbValues.Append(c);
                    else if (c == '-' && sbValues.Length == 0)
                        sbValues.Append(c);
                }

                if (sbValues.Length > 0)
                    dValue = decimal.Parse(sbValues.ToString());
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return dValue;
        }
    }
}
