/*
 * Gives a list view clickable column sorting with an arrow in the header, by sending messages to
 * the native header control through user32 SendMessage. On each click, ListViewHeaderClick gets
 * the header handle and attaches a shared image list. It then removes the arrow from every other
 * column, toggles the order on the list view's ListViewSorter, and shows the matching arrow before
 * calling Sort. The list view's ListViewItemSorter must already be a ListViewSorter; any failure
 * is logged and the click does nothing more.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Tortaza.SmartOffice.Client.SmartExportPro
{
    class ListViewHelper
    {
        /// <summary>
        /// One image list is shared by every list view. It is filled on first use, so index 0 is
        /// blank, 1 is ascending and 2 is descending.
        /// </summary>
        static ImageList imagelist = new ImageList();
        /// <summary>
        /// Managed layout of the native header item; fields are marshalled in declaration order, so
        /// they must not be reordered.
        /// </summary>
        public struct HDITEM
        {
            public int mask;
            public int cxy;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string pszText;
            public IntPtr hbm;
            public int cchTextMax;
            public int fmt;
            public int lParam;
            // index of the image in the image list.
            public int iImage;
            public int iOrder;
        };


        /// <summary>
        /// The mask flags say which HDITEM fields the header should apply, and the format flags say
        /// how the item draws its text and image.
        /// </summary>
        public const int HDI_FORMAT = 0x0004;
        public const int HDI_IMAGE = 0x0020;
        public const int HDI_DI_SETITEM = 0x0040;

        public const int HDF_LEFT = 0x0000;
        public const int HDF_RIGHT = 0x0001;
        public const int HDF_CENTER = 0x0002;
        public const int HDF_JUSTIFYMASK = 0x0003;
        public const int HDF_STRING = 0x4000;
        public const int HDF_BITMAP_ON_RIGHT = 0x1000;
        public const int HDF_IMAGE = 0x0800;

        public const int LVM_FIRST = 0x1000;

        public const int LVM_GETHEADER = LVM_FIRST + 31;

        public const int HDM_FIRST = 0x1200;
        public const int HDM_SETIMAGELIST = HDM_FIRST + 8;
        public const int HDM_GETIMAGELIST = HDM_FIRST + 9;
        public const int HDM_GETITEM = HDM_FIRST + 11;
        public const int HDM_SETITEM = HDM_FIRST + 12;


        /// <summary>
        /// The same entry point is imported twice so that the last argument can be either a plain
        /// pointer or a reference to an HDITEM.
        /// </summary>
        [DllImport("user32", EntryPoint = "SendMessage")]
        static extern IntPtr SendMessageINT(IntPtr Handle, int msg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32", EntryPoint = "SendMessage")]
        static extern IntPtr SendMessageITEM(IntPtr Handle, int msg, IntPtr wParam, ref HDITEM lParam);

        public static void ListViewHeaderClick(ListView listview, ColumnClickEventArgs e)
        {
            try
            {
                if (imagelist.Images.Count == 0)
                {
                    imagelist.Images.Add(Properties.Resources.blank);
                    imagelist.Images.Add(Properties.Resources.ascending);
                    imagelist.Images.Add(Properties.Resources.descending);
                }

                // Get the header control of the listview.

                IntPtr header = SendMessage(listview.Handle, LVM_GETHEADER, IntPtr.Zero, IntPtr.Zero);

                // Assign the imagelist to the Header of listview.

                SendMessage(header, HDM_SETIMAGELIST, IntPtr.Zero, imagelist.Handle);

                SortOrder _SortOrder = SortOrder.Descending;

                HorizontalAlignment align = HorizontalAlignment.Left;

                HDITEM item = new HDITEM();

                // Only format and image are applied, so each column's text and width are left as
                // they are.
                item.mask = HDI_FORMAT | HDI_IMAGE;


                for (int i = 0; i < listview.Columns.Count; i++)
                {
                    // Other columns keep their alignment and text but lose HDF_IMAGE, which hides
                    // any arrow; iImage is still 0 here, the blank image.
                    if (i != e.Column)
                    {
                        align = listview.Columns[i].TextAlign;
                        item.fmt = (align == HorizontalAlignment.Center ? HDF_CENTER : (align == HorizontalAlignment.Right ? HDF_RIGHT : HDF_LEFT));
                        item.fmt = item.fmt | HDF_STRING;
                        SendMessage(header, HDM_SETITEM, new System.IntPtr(i), ref item);
                    }
                }
                align = listview.Columns[e.Column].TextAlign;
                item.fmt = align == HorizontalAlignment.Center ? HDF_CENTER : (align == HorizontalAlignment.Right ? HDF_RIGHT : HDF_LEFT);
                item.fmt = item.fmt | HDF_STRING | HDF_BITMAP_ON_RIGHT;
                // _SortOrder never changes from Descending, so the clicked header always gets
                // HDF_IMAGE.
                if (_SortOrder != System.Windows.Forms.SortOrder.None)
                {
                    item.fmt = item.fmt | HDF_IMAGE;
                }
                ListViewSorter olvsorter = (ListViewSorter)listview.ListViewItemSorter;
                // Clicking the sorted column flips its order, and clicking another column starts
                // it ascending. For example, a sorter from the default constructor has column 0
                // and order None, so a first click on column 0 takes the inner else and becomes
                // Ascending with image 1.
                if (e.Column == olvsorter.SortColumn)
                {
                    if (olvsorter.Order == System.Windows.Forms.SortOrder.Ascending)
                    {
                        item.iImage = 2;
                        olvsorter.Order = System.Windows.Forms.SortOrder.Descending;
                    }
                    else
                    {
                        item.iImage = 1;
                        olvsorter.Order = System.Windows.Forms.SortOrder.Ascending;
                    }
                }
                else
                {
                    olvsorter.SortColumn = e.Column;
                    olvsorter.Order = System.Windows.Forms.SortOrder.Ascending;
                    item.iImage = 1;
                }
                SendMessage(header, HDM_SETITEM, new System.IntPtr(e.Column), ref item);
                listview.Sort();
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Exceptions from the native call, such as a missing entry point, are swallowed and
        /// reported as IntPtr.Zero, so a failed LVM_GETHEADER yields a zero header handle.
        /// </summary>
        public static IntPtr SendMessage(IntPtr Handle, int msg, IntPtr wParam, IntPtr lParam)
        {
            try
            {
                return SendMessageINT(Handle, msg, wParam, lParam);
            }
            catch (Exception)
            {
                return IntPtr.Zero;
            }
        }

        public static IntPtr SendMessage(IntPtr Handle, int msg, IntPtr wParam, ref HDITEM lParam)
        {
            try
            {
                return SendMessageITEM(Handle, msg, wParam, ref lParam);
            }
            catch (Exception)
            {
                return IntPtr.Zero;
            }
        }
    }
}
