/*
 * Turns comma-separated context strings into link ids and table names, using a table map read once
 * from an embedded XML resource. The single instance is built when the type is first used. Its
 * constructor fills a hashtable that maps each table id to a small hashtable of module name, link
 * table and link id format. GetLinkID, GetLinkTable and GetMainTable each split the context on
 * commas, drop empty parts and need at least two parts. GetLinkID may also write an office id back
 * to SIManager, and failures are logged and give an empty string or zero.
 */
using System;
using System.Collections;
using System.Xml;

using Tortaza.SmartOffice.Client.SmartPost.Util;

namespace Tortaza.SmartOffice.Client.SmartPost 
{
	#region class LinkMapHelper

	internal sealed class LinkMapHelper
	{
		#region Declared Variables
		private static readonly LinkMapHelper instance = new LinkMapHelper();
		/// <summary>
		/// Each key names both an XML attribute and the matching key in a table's inner hashtable.
		/// </summary>
		private readonly string KEY_MODULENAME = "modulename";
		private readonly string KEY_LINKTABLE = "linktable";
		private readonly string KEY_LINKID_FMT = "linkid_fmt";
		/// <summary>
		/// Maps a table id string to a Hashtable keyed by the three KEY_ names; only LoadLinkMap
		/// fills it.
		/// </summary>
		private Hashtable _MapTableId = new Hashtable(50);
		#endregion

		#region Constructor
		private LinkMapHelper()
		{
			LoadLinkMap();
		}
		#endregion

		#region Destructor
		~LinkMapHelper()
		{
			
		}
		#endregion

		#region Properties

		public static LinkMapHelper Instance
		{
			get
			{
				return instance;
			}
		}
		
		#endregion

		#region Private Methods
		private void LoadLinkMap()
		{
			try
			{
				string sModuleName = string.Empty;
				string sLinkTable = string.Empty;
				string sLinkIdFmt = string.Empty;

				XmlDocument xMap = new XmlDocument();
				xMap.LoadXml(SmartPostResource.LinkMap);
				XmlNodeList xTables = xMap.GetElementsByTagName("table");
				foreach (XmlNode xTable in xTables)
				{
					// The first table with a given id wins and later duplicates are ignored. An
					// exception stops loading but keeps the tables already added.
					string sTableId = xTable.Attributes.GetNamedItem("id").InnerText;
					if(!_MapTableId.Contains(sTableId))
					{
						sModuleName = SmartUtil.GetAttributeValue(xTable, KEY_MODULENAME);
						sLinkTable = SmartUtil.GetAttributeValue(xTable, KEY_LINKTABLE);
						sLinkIdFmt = SmartUtil.GetAttributeValue(xTable, KEY_LINKID_FMT);

						Hashtable htbl = new Hashtable();
						htbl.Add(KEY_MODULENAME, sModuleName);
						htbl.Add(KEY_LINKTABLE, sLinkTable);
						htbl.Add(KEY_LINKID_FMT, sLinkIdFmt);

						_MapTableId.Add(sTableId, htbl);
					}
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}
		#endregion

		#region Public Methods

		/// <summary>
		///	Translate a reference id from Smartpost into a Smartoffice 'LINKID'
		/// </summary>
		/// <param name="ContextID"></param>
		/// <returns></returns>
		public string GetLinkID(string ContextID)
		{
			string linkID = string.Empty;

			try
			{
				// The expected form is table id, reference id, then an optional office id. Empty
				// parts are dropped, so "5,,7" becomes two parts and 7 is read as the reference
				// id.
				string[] sContext = ContextID.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
				
				if(sContext.Length < 2)
					return linkID;

				string sTableId = sContext[0];
				string sReferenceId = sContext[1];
				
				string sOfficeID = SIManager.Instance.SOLinkOfficeId;
				if(sContext.Length > 2 && !string.IsNullOrEmpty(sContext[2]))
				{
					// A third part overrides the stored office id and is saved in SIManager, so
					// later calls without one reuse it; this happens even when the table id is
					// unknown.
					sOfficeID = sContext[2];

					//Set the OfficeID in the SIManager.SOLinkOfficeId
					SIManager.Instance.SOLinkOfficeId = sOfficeID;
				}

				//If table id not present
				if(!_MapTableId.Contains(sTableId))
					return linkID;

				string sModuleName = (string)((Hashtable)_MapTableId[sTableId])[KEY_MODULENAME];
				string sLinkTable = (string)((Hashtable)_MapTableId[sTableId])[KEY_LINKTABLE];
				string sLinkIdFmt = (string)((Hashtable)_MapTableId[sTableId])[KEY_LINKID_FMT];

				// A table with no module name gives an empty link id.
				if(!string.IsNullOrEmpty(sModuleName))
				{
					sLinkIdFmt = string.IsNullOrEmpty(sLinkIdFmt) ? "M.O.P" : sLinkIdFmt;
					sLinkTable = string.IsNullOrEmpty(sLinkTable) ? sTableId : sLinkTable;

					if(!string.IsNullOrEmpty(sReferenceId) && !string.IsNullOrEmpty(sOfficeID) && !string.IsNullOrEmpty(sModuleName))
					{
						// Format letters are replaced in the order P, O, M: with the default
						// "M.O.P", module DOC, office 12 and reference 345, this gives M.O.345,
						// then M.12.345, then DOC.12.345. Any O or M inside the reference id, or
						// any M inside the office id, is also replaced by the later steps.
						linkID = sLinkIdFmt.Replace("P", sReferenceId);
						linkID = linkID.Replace("O", sOfficeID);
						linkID = linkID.Replace("M", sModuleName);
					}
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
			
			return linkID;
		}

		/// <summary>
		///  Function to get the tablename from the mapping file
		/// </summary>
		/// <param name="ContextID"></param>
		/// <returns></returns>
		public string GetLinkTable(string ContextID)
		{
			string sLinkTable = string.Empty;
			try
			{
				string[] sContext = ContextID.Split(new char[] {','}, StringSplitOptions.RemoveEmptyEntries);
				
				if(sContext.Length < 2)
					return sLinkTable;

				string sTableId = sContext[0];
				// Unlike GetLinkID, this returns the stored link table with no fallback to the
				// table id.
				if(_MapTableId.Contains(sTableId))
					sLinkTable = (string)((Hashtable)_MapTableId[sTableId])[KEY_LINKTABLE];
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}

			return sLinkTable;
		}

		/// <summary>
		///  Function to get the main table from the mapping file
		/// </summary>
		/// <param name="ContextID"></param>
		/// <returns></returns>
		public int GetMainTable(string ContextID)
		{
			int iMainTable = 0;
			try
			{
				string[] sContext = ContextID.Split(new char[] {','}, StringSplitOptions.RemoveEmptyEntries);
				
				if(sContext.Length < 2)
					return iMainTable;

				// Only the first part is used, but two parts are still required. A non-numeric
				// table id throws, is logged, and 0 is returned.
				iMainTable = Convert.ToInt32(sContext[0]);
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}

			return iMainTable;
		}
		#endregion
	}
	#endregion
}
