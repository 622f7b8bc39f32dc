/*
 * Lists one directory's files in a chosen order, either by name or by creation, last-write or
 * last-access time, ascending or descending. TempCleaner uses it to list the files of each folder
 * it cleans. Listing errors are logged and give an empty array instead of an exception.
 */
using System;
using System.IO;
using System.Collections;

namespace Tortaza.SmartOffice.Client.SmartOfficeClientLib
{
	internal class DirectoryInfoEx
	{
		private DirectoryInfo _DirInfo;
		#region Enumerations

		public enum SortField
		{
			NAME,
			CREATION_DATETIME,
			MODIFIED_DATETIME,
			LASTACCESS_DATETIME
		};


		public enum SortOrder
		{
			ASCENDING,
			DESCENDING
		};
		#endregion Enumerations

		#region Constructor
		/// <summary>
		/// An exception from DirectoryInfo for a bad path is passed on to the caller.
		/// </summary>
		public DirectoryInfoEx(string path)
		{
			try
			{
				_DirInfo = new DirectoryInfo(path);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		#endregion Constructor

		public FileInfo[] GetFiles(string searchPattern, SortField sortField, SortOrder sortOrder, SearchOption searchOption)
		{
			FileInfo[] sortedFiles = new FileInfo[0];

			try
			{
				FileInfo[] files = _DirInfo.GetFiles(searchPattern, searchOption);

				int fileCount = files.Length;
				// NAME does not compare names: the listing is copied in the order returned, read
				// from the end for DESCENDING, so with 3 files slot 0 gets index 2.
				if (fileCount > 0 && sortField == SortField.NAME)
				{
					sortedFiles = new FileInfo[fileCount];
					for (int i = 0; i < fileCount; i++)
					{
						int index = ((sortOrder == SortOrder.DESCENDING) ? (fileCount - i - 1) : i);
						sortedFiles[i] = files[index];
					}
					return sortedFiles;
				}

				if (fileCount > 0)
				{
					// sort the files based on order
					Hashtable fileTable = new Hashtable(fileCount);
					foreach (FileInfo file in files)
					{
						long ticks = 0;
						switch (sortField)
						{
							case SortField.CREATION_DATETIME:
								ticks = file.CreationTime.Ticks;
								break;
							case SortField.MODIFIED_DATETIME:
								ticks = file.LastWriteTime.Ticks;
								break;
							case SortField.LASTACCESS_DATETIME:
								ticks = file.LastAccessTime.Ticks;
								break;
						}
						// Files that share a timestamp are grouped together under one key.
						if (!fileTable.ContainsKey(ticks))
						{
							fileTable.Add(ticks, new ArrayList());
						}
						((ArrayList)fileTable[ticks]).Add(file);

					}
					// Keys sort as long ticks, and files sharing a key keep their listing order,
					// so DESCENDING reverses the groups but not the files inside one group.
					ArrayList keys = new ArrayList(fileCount);
					keys.AddRange(fileTable.Keys);
					keys.Sort();
					if (sortOrder == SortOrder.DESCENDING)
					{
						keys.Reverse();
					}

					sortedFiles = new FileInfo[fileCount];
					int count = 0;
					foreach (long key in keys)
					{
						foreach (FileInfo sameTimeFile in (ArrayList)fileTable[key])
						{
							sortedFiles[count++] = sameTimeFile;
						}
					}
				}
			}
			catch (Exception ex)
			{
				LogWriterFactory.GetLogWriter("").LogException(ex);
			}
			return sortedFiles;
		}
	}
}
