using System;
using System.Xml;
using Tortaza.SmartOffice.Client.SmartPost.Util;

namespace Tortaza.SmartOffice.Client.SmartPost
{
	/// <summary>
	/// Summary description for Group.
	/// Group is the object which represent a listviewgroup
	/// you can read xml attributes from the form file by using this class.
	/// </summary>
	internal class Group
	{
		#region Variables
		int m_order;
		string m_id;
		string m_desc;

		#endregion Variables

		public Group()
		{	
			// Stays -1 until the group is added by SSInfo.ReadFormXml.
			m_order = -1;
			m_id = string.Empty;
			m_desc = string.Empty;
		}


		#region Public Properties

		public int Order
		{
			get { return m_order; }
			set{ m_order = value; }
		}

		public string Id
		{
			get { return m_id; }
			set{ m_id = value; }
		}

		public string Desc
		{
			get { return m_desc; }
			set{ m_desc = value; }
		}

		#endregion Public Properties


		#region Public Methods
		/// <summary>
		/// Reads from the element the reader is on. Desc is the localized text for DescId.
		/// </summary>
		public void ReadeGroupAttr(XmlTextReader oXmlReader)
		{
			try
			{
				m_id = oXmlReader.GetAttribute("id");

				//This code is added so that the descriptions present inside the xml can be made localization friendly.
                //i.e The description text is taken from the resource file for all supported cultures.
                m_desc = ResourceHelper.GetString(oXmlReader.GetAttribute("DescId"));

                
			}
			catch(Exception e)
			{
                SmartUtil.LogException(e);
			}
		}

		#endregion Public Methods
	}
}
