// Copy of SmartPost's (024) ListViewHelper, internal to SmartBinder (024 builds an exe); ListViewItemChecked
// is SmartBinder's own.
using System;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartBinder
{
	/// <summary>
	/// Summary description for ListViewHelper.
	/// </summary>
	internal class ListViewHelper
	{
		#region Constants

		#region HDITEM Related

		/// <summary>
		/// Win32 header-control and list-view values, passed unchanged to SendMessage.
		/// </summary>
		public const int HDI_FORMAT			= 0x0004;
		public const int HDI_IMAGE			= 0x0020;
		public const int HDI_DI_SETITEM	    = 0x0040;
		public const int HDF_LEFT			= 0x0000;
		public const int HDF_RIGHT			= 0x0001;
		public const int HDF_CENTER		    = 0x0002;
		public const int HDF_JUSTIFYMASK	= 0x0003;
		public const int HDF_STRING			= 0x4000;
		public const int HDF_BITMAP_ON_RIGHT = 0x1000;
		public const int HDF_IMAGE			= 0x0800;

		#endregion HDITEM Related

		#region ListView Messages

		public const int LVM_FIRST			        = 0x1000;
		public const int LVM_GETITEM			    = LVM_FIRST + 5;
		public const int LVM_SETITEM			    = LVM_FIRST + 6;
		public const int LVM_GETHEADER			    = LVM_FIRST + 31;
		public const int LVM_GETEXTENDEDLISTVIEWSTYLE = LVM_FIRST + 54;

		#endregion ListView Messages

		#region LV ITEM

		public const int LVIF_TEXT			= 0x00000001;
		public const int LVIF_IMAGE			= 0x00000002;

		public const int LVS_EX_GRIDLINES       = 0x00000001;
		public const int LVS_EX_SUBITEMIMAGES   = 0x00000002;
		public const int LVS_EX_CHECKBOXES      = 0x00000004;
		public const int LVS_EX_TRACKSELECT     = 0x00000008;
		public const int LVS_EX_HEADERDRAGDROP  = 0x00000010;
		public const int LVS_EX_FULLROWSELECT   = 0x00000020;
		public const int LVS_EX_ONECLICKACTIVATE = 0x00000040;
        #endregion LV ITEM

        #region HeaderControl Messages

        public const int HDM_FIRST				= 0x1200;
		public const int HDM_SETIMAGELIST		= HDM_FIRST + 8;
		public const int HDM_GETIMAGELIST		= HDM_FIRST + 9;
		public const int HDM_GETITEM			= HDM_FIRST + 11;
		public const int HDM_SETITEM			= HDM_FIRST + 12;

		#endregion HeaderControl Messages

		#endregion Constants


		/// <summary>
		/// Shared by every list view. It is filled once on the first header click, and its indices
		/// 0, 1 and 2 match the iImage values set below.
		/// </summary>
		private static ImageList imagelist = new ImageList();		// image list to use in headers image indicator

		#region Private Methods

		/// <summary>
		/// Summary description for Message
		/// Sending a message to the Windows 32 procedure
		/// for the ListView control and its elements
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32", EntryPoint = "SendMessage")]
			private static extern IntPtr SendMessageINT(IntPtr Handle, int msg, IntPtr wParam, IntPtr lParam);

		[System.Runtime.InteropServices.DllImport("user32", EntryPoint = "SendMessage")]
			private static extern IntPtr SendMessageITEM(IntPtr Handle, int msg, IntPtr wParam, ref HDITEM lParam);

		[System.Runtime.InteropServices.DllImport("user32", EntryPoint = "SendMessage")]
			private static extern IntPtr SendMessageITEM(IntPtr Handle, int msg, IntPtr wParam, ref LV_ITEM lParam);

		#endregion Private Methods

		#region Strucures

		/// <summary>
		/// Field order and types follow the native header item layout that HDM_SETITEM reads, so
		/// fields must not be reordered.
		/// </summary>
		public struct HDITEM
		{
			public int			mask;
			public int			cxy;
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)]
				public string	pszText;
			public IntPtr		hbm;
			public int			cchTextMax;
			public int			fmt;
			public int			lParam;
			public int			iImage;
			public int			iOrder;
		}
		
		/// <summary>
		/// Field order follows the native list-view item layout that LVM_SETITEM reads.
		/// </summary>
		public struct LV_ITEM
		{
			public uint	mask;
			public int		iItem;
			public int		iSubItem;
			public uint 	state;
			public uint	stateMask;
			public string pszText;
			public int 		cchTextMax;
			public int 		iImage;
			public IntPtr		lParam;
		}

		#endregion Strucures

		#region Public Methods

		public static void ListViewHeaderClick(ListView listview, ColumnClickEventArgs e)
		{
			try
			{
				if (imagelist.Images.Count == 0)
				{
					imagelist.Images.Add(Resources.blank);		// index 0
					imagelist.Images.Add(Resources.ascending);		// index 1
					imagelist.Images.Add(Resources.descending);	// index 2
				}
		
				IntPtr hHeader = SendMessage(listview.Handle, LVM_GETHEADER, IntPtr.Zero, IntPtr.Zero);
				SendMessage(hHeader, HDM_SETIMAGELIST, IntPtr.Zero, imagelist.Handle);

				SortOrder header_sorting = SortOrder.Descending;				
				HorizontalAlignment alignment = HorizontalAlignment.Left;
				HDITEM hditem = new HDITEM();
				// The mask means only fmt and iImage are applied to each header item. Text and
				// width are left alone.
				hditem.mask = HDI_IMAGE | HDI_FORMAT;
		
				for (int i = 0; i < listview.Columns.Count; i++)
				{
					// Other columns get alignment and string format without HDF_IMAGE, which
					// removes any earlier sort arrow from them.
					if (i != e.Column)
					{
						alignment = listview.Columns[i].TextAlign;
						hditem.fmt = (alignment == HorizontalAlignment.Right) ? HDF_RIGHT :
							((alignment == HorizontalAlignment.Center) ? HDF_CENTER : HDF_LEFT);
						hditem.fmt |= HDF_STRING;
						SendMessage(hHeader, HDM_SETITEM, new IntPtr(i), ref hditem);
					}
				}

				alignment = listview.Columns[e.Column].TextAlign;
				hditem.fmt = (alignment == HorizontalAlignment.Right) ? HDF_RIGHT :
					((alignment == HorizontalAlignment.Center) ? HDF_CENTER : HDF_LEFT);
				hditem.fmt |= (HDF_STRING | HDF_BITMAP_ON_RIGHT);
				if (header_sorting != SortOrder.None)
				{
					hditem.fmt |= HDF_IMAGE;
				}
		
				// The list view's sorter must be a ListViewSorter. Otherwise the cast throws, the
				// exception is logged, and no sort happens.
				ListViewSorter Sorter = (ListViewSorter)listview.ListViewItemSorter;
				// Clicking the sorted column toggles its direction. A new column always starts
				// ascending.
				if (e.Column == Sorter.SortColumn)
				{
					// Reverse the current sort direction for this column.
					if (Sorter.Order == SortOrder.Ascending)
					{
						hditem.iImage = 2;		// descending
						Sorter.Order = SortOrder.Descending;
					}
					else
					{
						hditem.iImage = 1;		// ascending
						Sorter.Order = SortOrder.Ascending;
					}
				}
				else
				{
					// Set the column number that is to be sorted; default to ascending.
					Sorter.SortColumn = e.Column;
					Sorter.Order = SortOrder.Ascending;
					hditem.iImage = 1;  // ascending
				}

				// Update the clicked column to display the current sort order.
				SendMessage(hHeader, HDM_SETITEM, new IntPtr(e.Column), ref hditem);

				// Re-sort the list view based on the current settings.
				listview.Sort();
			}
			catch(Exception ex)
			{
                SIHelper.Instance.LogException(ex);
			}
		}

		public static void SetCellImage(ListView listview, int row_index, int col_index, int image_index)
		{
			try
			{
				// Return if not using the Details view style.
				if (listview.View != View.Details)
					return;
		
				IntPtr dwExStyle = IntPtr.Zero;
				IntPtr ptrExStyle = IntPtr.Zero;
				int iExStyle = LVS_EX_SUBITEMIMAGES;

				//If these properties are set, apply the corresponding extended style 
				if (listview.CheckBoxes) iExStyle |= LVS_EX_CHECKBOXES;
				if (listview.FullRowSelect) iExStyle |= LVS_EX_FULLROWSELECT;
				if (listview.GridLines) iExStyle |= LVS_EX_GRIDLINES;
				if (listview.HotTracking) iExStyle |= LVS_EX_ONECLICKACTIVATE;
				if (listview.HoverSelection) iExStyle |= LVS_EX_TRACKSELECT;

				ptrExStyle = new IntPtr(iExStyle);

				SendMessage(listview.Handle, LVM_GETEXTENDEDLISTVIEWSTYLE, dwExStyle, ptrExStyle);

				LV_ITEM lvi = new LV_ITEM();
				lvi.iItem = row_index;
				lvi.iSubItem = col_index;
				// LVIF_IMAGE alone means only iImage is changed, and the cell text is kept.
				lvi.mask = LVIF_IMAGE;
				lvi.iImage = image_index;
				SendMessageITEM(listview.Handle, LVM_SETITEM, IntPtr.Zero, ref lvi);
			}
			catch(Exception ex)
			{
                SIHelper.Instance.LogException(ex);
			}
		}

		/// <summary>
		/// Any exception from the native call returns IntPtr.Zero, so callers cannot tell a failure
		/// from a zero result.
		/// </summary>
		public static IntPtr SendMessage(IntPtr Handle, int msg, IntPtr wParam, IntPtr lParam)
		{
			try
			{
				return SendMessageINT(Handle, msg, wParam, lParam);
			}
			catch(Exception)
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
			catch(Exception)
			{
				return IntPtr.Zero;
			}
		}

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

        #endregion Public Methods

    }
}
