using System;
using System.Xml;
using System.Collections;
using System.Windows.Forms;
using Tortaza.SmartOffice.Client.SmartPost.Util;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;

namespace Tortaza.SmartOffice.Client.SmartPost
{
    /// <summary>
    /// Summary description for SSInfo.
    /// SSInfo is the object which represent a SmartInterface Form file.
    /// you can read xml attributes and columns from a form file by using this class
    /// </summary>
    internal class SSInfo
	{
		#region Private Variables

		/// <summary>
		/// Id and Desc are read from the form element's "id" and "DescId" attributes. Desc is the
		/// localized text for DescId, not the raw attribute.
		/// </summary>
		string m_id;
		string m_desc;
		int m_sortColIndex;
		bool m_singleCheck;
		bool m_hasCheckListView;
		bool m_selectLast;
		bool m_sortable;
		bool m_InsertAtTop = false;

		/// <summary>
		/// Keyed by boxed int column Id, assigned 0, 1, 2... in document order by ReadFormXml.
		/// Lookups must pass an int; a short or long key will not match.
		/// </summary>
		private Hashtable HTableColumn;
		/// <summary>
		/// Keyed by boxed int group index in document order. The same index is stored as the
		/// group's Order.
		/// </summary>
		private Hashtable HTableGroup;

		#endregion Private Variables

		#region Constructors

		public SSInfo()
			{	
			m_id = string.Empty;
			HTableColumn = new Hashtable();
			HTableGroup = new Hashtable();
			}

		#endregion Constructors

        #region Public Methods

        /// <summary>
        /// This function is used to get columns count
        /// </summary>
        public int ColumnCount
        {
            get { return HTableColumn.Count; }
        }

        /// <summary>
        /// This function is used to get groups count
        /// </summary>
        public int GroupCount
        {
            get { return HTableGroup.Count; }
        }

        /// <summary>
        /// Largest column key, or 0 when there are no columns. A form with one column also gives 0.
        /// </summary>
        public int LastColumnIndex
        {
            get
            {
                int lastIndex = 0;
                try
                {
                    IEnumerator e = HTableColumn.Keys.GetEnumerator();
                    while (e.MoveNext())
                        lastIndex = lastIndex > (int)e.Current ? lastIndex : (int)e.Current;
                }
                catch (Exception e)
                {
                    SmartUtil.LogException(e);
                }
                return lastIndex;
            }
        }

        /// <summary>
        /// This function is used to get width of visible columns
        /// </summary>
        public int GetSSWidth()
		{
			int Width = 0;
			
			try
			{
				IEnumerator e = HTableColumn.Values.GetEnumerator();
				while (e.MoveNext())
				{
					Column Col = (Column)e.Current;
					if (Col.Visible)
						Width += Col.Width;
				}
			}
			catch(Exception e)
			{
                SmartUtil.LogException(e);
			}

			return Width;
		}

		/// <summary>
		/// This function is used to get the column based on column's SIcol
		/// </summary>
		public Column GetSIColumn(string SICol)
		{
			Column oColumn=null;

			try
			{
				IEnumerator e = HTableColumn.Values.GetEnumerator();
				while (e.MoveNext())
				{
					Column Col = (Column)e.Current;
					if (Col.SIcol == SICol)
					{
						oColumn = Col;
						break;
					}
				}
			}
			catch(Exception e)
			{
                SmartUtil.LogException(e);
			}

			return oColumn;
		}

		/// <summary>
		/// This function is used to get the column based on column's ID
		/// </summary>
		public Column GetSIColumn(int Id)
		{
			Column oColumn=null;

			try
			{
				IEnumerator e = HTableColumn.Values.GetEnumerator();
				while (e.MoveNext())
				{
					Column Col = (Column)e.Current;
					if (Col.Id == Id)
					{
						oColumn = Col;
						break;
					}
				}
			}
			catch(Exception e)
			{
                SmartUtil.LogException(e);
			}

			return oColumn;
		}

		/// <summary>
		/// This function is used to delete the column based on Id
		/// </summary>
		public void DeleteSIColumn(int Id)
		{
			try
			{
				IEnumerator e = HTableColumn.Values.GetEnumerator();
				while (e.MoveNext())
				{
					Column Col = (Column)e.Current;
					if (Col.Id == Id)
					{
						HTableColumn.Remove(Id);
						break;
					}
				}
			}
			catch(Exception e)
			{
                SmartUtil.LogException(e);
			}
		}

		/// <summary>
		/// Missing index returns null rather than throwing.
		/// </summary>
		public Column this[ int nIndex ] 
		{
			get
			{
				if (!HTableColumn.ContainsKey(nIndex))
					return null;
				else
					return (Column)HTableColumn[nIndex];
			}
		}



		/*---------------------------------------------------------------
		 Funct: ReadFormAttr()
		 Purpose: To read form required attributes
		 -----------------------------------------------------------------*/
		private void ReadeFormAttr(XmlTextReader oXmlReader)
		{
			try
			{
				m_id = oXmlReader.GetAttribute("id");

				//This code is added so that the descriptions present inside the xml can be made localization friendly.
                //i.e The description text is taken from the resource file for all supported cultures.
				m_desc = ResourceHelper.GetString(oXmlReader.GetAttribute("DescId"));

				// A missing attribute gives 0. Non-numeric text or a value over 32767 throws and
				// is only logged.
				m_sortColIndex = Convert.ToInt16(oXmlReader.GetAttribute("SortColIndex"));
				m_singleCheck = Converter.ToBool(oXmlReader.GetAttribute("SingleCheck"));
				m_hasCheckListView = Converter.ToBool(oXmlReader.GetAttribute("HasCheckListView"));
				m_selectLast = Converter.ToBool(oXmlReader.GetAttribute("SelectLastRecord"));
				m_sortable = Converter.ToBool(oXmlReader.GetAttribute("Sortable"));
				m_InsertAtTop = Converter.ToBool(oXmlReader.GetAttribute("InsertItemAtTop"));

			}
			catch(Exception e)
			{
                SmartUtil.LogException(e);
			}
		}

		/*---------------------------------------------------------------
		 Funct: ReadFormXml()
		 Purpose: To read the xml file in XMLtextreader format, then parse
					the required information and populate the object
					of type SSInfo.
		 -----------------------------------------------------------------*/
		public void ReadFormXml(XmlTextReader oXmlReader)
		{
			try
			{
				ReadeFormAttr(oXmlReader);
				// Moves past the form element so the loop starts at its children.
				bool hasNode = oXmlReader.Read();

				int columnIndex = -1;
				int columnOrder = -1;
				int listViewGroupIndex = -1;
				int listViewGroupOrder = -1;

				for (; hasNode; hasNode = oXmlReader.Read())
				{					
					if (oXmlReader.NodeType != XmlNodeType.Element)
						continue;

					// Elements without attributes are skipped and use up no Id or Order. This
					// includes an "SS" element that has none, which will not end the loop.
					if (oXmlReader.AttributeCount == 0)
						continue;

					if (oXmlReader.Name.CompareTo("Column") == 0)		// xml node column
					{
						Column oColumn = new Column();

						// Ids follow document order among attributed Column elements. Order counts
						// visible columns only. With three columns where the second is hidden, Ids
						// are 0, 1, 2 and Orders are 0, unset, 1.
						oColumn.Id = ++columnIndex;
						oColumn.ReadColumnXml(oXmlReader);
						if (oColumn.Visible)
							oColumn.Order = ++columnOrder;

						HTableColumn.Add(oColumn.Id, oColumn);
					}

					if (oXmlReader.Name.CompareTo("Group") == 0)		// xml node group
					{
						Group Grp = new Group();
						Grp.ReadeGroupAttr(oXmlReader);
						Grp.Order = ++listViewGroupOrder;
						HTableGroup.Add(++listViewGroupIndex, Grp);
					}
					else if (oXmlReader.Name.CompareTo("SS") == 0)	// This is end of our xml. /SIFormat
					{
						break;
					}
				}
			}
			catch(Exception e)
			{
                SmartUtil.LogException(e);
			}
		}

		/// <summary>
		/// Get ListView Group by ID
		/// </summary>
		public Group GetListViewGroup(int Id)
		{
			Group Grp = null;

			try
			{
				// Hashtable gives null for a missing key, so an unknown Id returns null without
				// throwing.
				Grp = (Group)HTableGroup[Id];
			}
			catch(Exception e)
			{
                SmartUtil.LogException(e);
			}

			return Grp;
		}
		#endregion Public Methods

		#region Public Delegates
		public delegate void IsTrue(Column oColumn);
        #endregion Public Delegates


        #region Public Properties
        public string Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public string Desc
        {
            get { return m_desc; }
            set { m_desc = value; }
        }

        public int SortColIndex
        {
            get { return m_sortColIndex; }
            set { m_sortColIndex = value; }
        }

        public bool SingleCheck
        {
            get { return m_singleCheck; }
            set{ m_singleCheck = value; }
        }

        public bool HasCheckListView
        {
            get { return m_hasCheckListView; }
            set{ m_hasCheckListView = value; }
        }

        public bool HasSelectLastRecord
        {
            get { return m_selectLast; }
            set{ m_selectLast = value; }
        }

        public bool Sortable
        {
            get { return m_sortable; }
            set{ m_sortable = value; }
        }

        public bool InsertItemAtTopOfList
        {
            get { return m_InsertAtTop; }
            set { m_InsertAtTop = value; }
        }
        #endregion Public Properties

    }
}
