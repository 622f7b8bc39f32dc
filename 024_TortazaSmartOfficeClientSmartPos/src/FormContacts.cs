/*
 * Drives a WinForms dialog where the user chooses the contacts, linked records, keyword, category,
 * attachments and optional activity details for a mail or file being posted to the server. The
 * caller fills it through AddRecords, AddAttachments, AddSOMailInfo and the SOMailInfo and
 * SetFlags setters before showing it. The Load handler then reads that data once, builds the list
 * columns and rows, and wires the list events. Toolbar handlers send search requests through the
 * shared _SIManager, show a selection dialog, and merge the chosen records back into
 * listView_Contacts, whose item Tag holds the SmartObject, or null for an address not yet matched
 * to a contact. On Post the handler copies control values into fields that the caller reads
 * through the public properties after the dialog closes with OK.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using Tortaza.SmartOffice.Client.SmartOfficeClientLib;

using Tortaza.SmartOffice.Client.SmartPost.Constants;
using Tortaza.SmartOffice.Client.SmartPost.Util;

using ProgressBar = Tortaza.SmartOffice.Client.SmartPost.Util.ProgressBar;
using Image = System.Drawing.Image;

namespace Tortaza.SmartOffice.Client.SmartPost
{
	/// <summary>
	/// Most handlers that talk to the server call CheckServer first and stop when it returns false.
	/// Rows in listView_Contacts are added through UIManager.AddToList and refreshed through
	/// UpdateList, so each row's Tag and its displayed columns come from the same SmartObject.
	/// </summary>
	internal class FormContacts : System.Windows.Forms.Form
	{
		/// <summary>
		/// Shared singleton used for every request here; IsResponseStatusOK and GetLastErrorMessage
		/// describe the last request sent through it, so callers test them right after the call
		/// that may have failed and before treating an empty result as "nothing found".
		/// </summary>
		private SIManager _SIManager = SIManager.Instance;
		
		//Local variables
		private SmartObject						m_SOMailInfo;
		/// <summary>
		/// Scratch record for contact creation: "Index" holds the row index of the selected
		/// unmatched address (empty when none), and "LastName", "FirstName" and "SearchType" hold
		/// the last search dialog values so CreateSOContact can prefill the new-contact form.
		/// </summary>
		private SmartObject						m_NewContactInfo;
		/// <summary>
		/// Filled by AddSOMailInfo; when it holds more than one mail, InitMailContacts looks up
		/// each address's header field across all of them instead of using m_SOMailInfo.
		/// </summary>
		private SmartObjectArray				m_SOMultipleMailInfo;
		/// <summary>
		/// Candidate contacts supplied by the caller before Load; an entry with an empty Id is an
		/// address with no matching contact and becomes a gray row with a null Tag.
		/// </summary>
		private SmartObjectArray				m_TotalRecords;
		/// <summary>
		/// Assigned only in btnPost_Click from the checked rows, so it is null until Post is
		/// pressed.
		/// </summary>
		private SmartObjectArray				m_SelectedContacts;
		/// <summary>
		/// Contacts this item was posted to before; IsAlreadyPostedContact matches against it by Id
		/// and btnPreviouslyPostedTo shows it.
		/// </summary>
		private SmartObjectArray				m_AlreadyPostedContacts;
		/// <summary>
		/// Attachments supplied by the caller; a count above zero makes Load fetch the attachment
		/// column layout and decides which layout ResizeForm uses.
		/// </summary>
		private SmartObjectArray				m_MailAttachment;
		/// <summary>
		/// Filled in btnPost_Click from SmartUtil.GetContactsOffices; stays empty until then.
		/// </summary>
		private string							m_SelectedOfficeId;	//uses only in case of federated

		/// <summary>
		/// Column layouts for the various lists and selection dialogs, all loaded from
		/// ConfigManager in the Load handler; m_SSViewAttachment stays null when no attachments
		/// were supplied.
		/// </summary>
		private SSInfo							m_SSAlreadyPosted;
		private SSInfo							m_SSViewAttachment;
		private SSInfo							m_SSInfoContacts;
		private SSInfo							m_SSInfoKeyRel_Indv;
		private SSInfo							m_SSInfoKeyRel_Bus;
		private SSInfo							m_SSInfoSOContact;
		/// <summary>
		/// Bit flags passed to the constructor and tested with &amp;, for example (m_UIOption &amp;
		/// New) == New enables the address update path in BtnSearch_Click, and the PCM or
		/// OPPORTUNITY bits hide those toolbar buttons.
		/// </summary>
		private int								m_UIOption = 0;

		/// <summary>
		/// Base pixel unit for layout: 3 px, used in multiples such as 2 * 3 = 6 px between group
		/// boxes or 27 * 3 = 81 px for button offsets.
		/// </summary>
		private readonly int					MARGIN_OFFSET = 3;
		/// <summary>
		/// Number of unmatched address rows (null Tag); UpdateCheckAllBtn subtracts it because
		/// those rows can never stay checked, and each path that resolves an address lowers it,
		/// never below zero.
		/// </summary>
		private int								MailContactCount = 0;

		private string							m_Keyword;
		private string							m_Category;
		private string							m_Subject_Desc;

		/// <summary>
		/// Maps category display text to its lookup id; btnPost_Click turns the selected text into
		/// the id through it.
		/// </summary>
		private Hashtable						m_CategoryMap;
		/// <summary>
		/// Null after construction; SetFlags must supply it before the form loads, since Load,
		/// ResizeForm, InitFormControl and btnPost_Click read it without a null check.
		/// </summary>
		private Flags							m_Flags;

		/// <summary>
		/// Hover preview window for attachments; its Owner is set and it is initialized in the Load
		/// handler before any mouse events can reach it.
		/// </summary>
		private FormThumbnail					_FrmThumbnail = new FormThumbnail();
		/// <summary>
		/// Pixel range of the attachment icon column, computed lazily on mouse move; both zero
		/// means "not yet computed", and ColumnWidthChanged resets them to zero.
		/// </summary>
		private int								_AttachColumn_start = 0;
		private int								_AttachColumn_end = 0;
		
		//Policy and PCM selected
		private bool							m_bHasPolicy;
		private bool							m_bHasPCM;
		/// <summary>
		/// True while an unmatched address row is selected; it puts the contact search dialog into
		/// single selection and changes when BtnSearch_Click adds the chosen contacts.
		/// </summary>
		private bool							m_bSingleCheck;

		//Activity Related
		private ActivityInfo					m_ActivityInfo;
		/// <summary>
		/// Search expression from the activity search dialog, stored before ProcessLinkedActivity
		/// runs so the module query can use it.
		/// </summary>
		private string							m_ActSearchCondition;

		private UserProfile						m_UserProfile;		
		private ChangeMgmt						m_ChangeMgmt;
		/// <summary>
		/// Records the user left unchecked in the last selection dialog, taken from the dialog on
		/// OK and passed by reference to UIManager.SetItemState together with the list.
		/// </summary>
		private SmartObjectArray				m_UnSelectedContacts;

		//Change Management Related
		private Module							m_Module;
		/// <summary>
		/// Created and started at the end of Load, stopped in FormClosing.
		/// </summary>
		private FlashWindow						oFlashWindow;

		//All Advices
		private System.Collections.Generic.List<string> _SelectedAdviceIds = new System.Collections.Generic.List<string>();
		private System.Collections.Generic.List<string> _SelectedAdvices = new System.Collections.Generic.List<string>();
		private string                                  _RecordTagNote = string.Empty;

		//Controls
		private System.Windows.Forms.ListView listView_Contacts;
		private System.Windows.Forms.Button btnPost;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Panel panel_Post_Cancel;
		private System.Windows.Forms.ToolStrip toolStrip_main;
		private System.Windows.Forms.ToolStripButton BtnSearch;
		private System.Windows.Forms.ToolStripButton BtnCheckAll;
		private System.Windows.Forms.ToolStripButton BtnKeyRel;
		private System.Windows.Forms.ToolStripButton BtnPCM;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ListView listView_ViewAttachments;
		private System.Windows.Forms.ToolStripButton BtnPolicy;
		private System.Windows.Forms.ToolStripButton BtnInvestment;
		private System.Windows.Forms.ToolStripButton BtnOpportunity;
		private System.Windows.Forms.ToolStripButton BtnAcctMaster;
		private System.Windows.Forms.Panel panel_maintoolbar;
		private System.Windows.Forms.GroupBox groupBox_SelectedContact;
		private System.Windows.Forms.GroupBox groupBox_MailAttachment;
		private System.Windows.Forms.SplitContainer splitContainer;
		private System.Windows.Forms.CheckBox checkBox_confirm;
		private System.Windows.Forms.CheckBox checkBox_markprivate;
		private System.Windows.Forms.Label label_keyword;
		private System.Windows.Forms.Label label_subject;
		private System.Windows.Forms.TextBox textBox_subject_desc;
		private System.Windows.Forms.ComboBox comboBox_keyword;
		private EzDateTimePicker ezDateTimePicker_start;
		private System.Windows.Forms.Label label_endTime;
		private System.Windows.Forms.Label label_startTime;
		private System.Windows.Forms.ComboBox comboBox_status;
		private System.Windows.Forms.Label label_status;
		private System.Windows.Forms.ComboBox comboBox_reminder;
		private System.Windows.Forms.Label label_reminder;
		private System.Windows.Forms.ComboBox comboBox_subtype;
		private System.Windows.Forms.Label label_subtype;
		private System.Windows.Forms.ComboBox comboBox_Type;
		private System.Windows.Forms.Label label_type;
		private System.Windows.Forms.GroupBox groupBox_SubKeyword;
		private System.Windows.Forms.ToolStrip toolStrip_Activity;
		private System.Windows.Forms.ToolStripButton toolStripButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.Panel panel_splitcontainer;
		private System.Windows.Forms.ComboBox comboBox_primarycontact;
		private System.Windows.Forms.Label label_primarycontact;
		private System.Windows.Forms.ToolStripButton BtnActivity;
		private System.Windows.Forms.ToolStripButton BtnChangeMgmt;
		private System.Windows.Forms.ToolStripButton BtnServiceRequest;
		private System.Windows.Forms.CheckBox checkBox_Untimed;
		private System.Windows.Forms.Button btnPreviouslyPostedTo;
		private System.Windows.Forms.CheckBox checkBox_Attachements;
		private System.Windows.Forms.ToolStripButton BtnPolicyCase;
		private System.Windows.Forms.Panel panel_toolbarActivity;
		private EzDateTimePicker ezDateTimePicker_end;
		private System.Windows.Forms.ComboBox comboBox_priority;
		private System.Windows.Forms.Label label_priority;
		private System.Windows.Forms.CheckBox checkBox_Advice;
		private System.Windows.Forms.LinkLabel linkLabel_Advice;
		private System.Windows.Forms.Label label_Advices;
		private System.Windows.Forms.Label label_category;
		private System.Windows.Forms.ComboBox comboBox_category;
		private System.Windows.Forms.CheckBox checkBox_sharedoc;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Name        : CheckServer
		/// Description : Checks whether SO is logged in or not
		/// </summary>
		/// <returns>True if SO is logged in</returns>
		private bool CheckServer()
		{
			// Reads the session state once; when there is no session it ends any running progress
			// indicator before the message box and returns false so the caller stops.
			bool bSessionStatus = _SIManager.CheckSession;
			if(!bSessionStatus)
			{
				ProgressBar.End();
				EzMessageBox.ShowMessage(Handle,ResourceHelper.MSG_LOGINTOSO,string.Empty,ConfigManager.Instance.AppName);		
			}
			return bSessionStatus;		
		}


		#region Key Relation Searching Functions And MISC Functions
		/// <summary>
		/// Name        : SearchKeyRels
		/// Description : This function is for searching key relation.
		/// </summary>
		/// <param name="oContactRecord">The SmartObject which key relation is to be searched</param>
		/// <returns>A SmartObjectArray containing the descendants of the objects.</returns>
		private SmartObjectArray SearchKeyRels(SmartObject oContactRecord)
		{
			// Returns null when any step throws, so a null result can mean a failure;
			// ProcessKeyRel therefore checks IsResponseStatusOK before treating a null or empty
			// result as "no relations".
			SmartObjectArray oSR = null;
			try
			{
				ConfigManager oConfigMgr = ConfigManager.Instance;
				string strContactType = oContactRecord.GetAttrValue(Attributes.CONTACTTYPE);
				// A contact type of exactly "1" is treated as an individual; any other value,
				// including empty, selects the business template and the business id property.
				bool isbusiness = (strContactType.Equals("1")) ? false : true;
				string searchprop = (isbusiness) ? KeyRelSearch.PropBusinessID : KeyRelSearch.PropContactID;
				XmlNode requestXml = _SIManager.LoadXMLTemplate(
					(isbusiness) ? SIRequestXMLIds.KeyRelSearchBusiness : SIRequestXMLIds.KeyRelSearchIndv);

				// Both the filter column and the id value are written into the request template
				// before it is sent, so the search returns only relations of this one record.
				_SIManager.SetNodeValue(requestXml, KeyRelSearch.ExprPropCol, searchprop);
				_SIManager.SetNodeValue(requestXml, KeyRelSearch.ExprValue, oContactRecord.Id);

				ProgressBar.Start(ResourceHelper.MSG_PROGRESS_SEARCH_KEYREL, this);
				string strResponseXML = _SIManager.SendRequestXML(requestXml.OuterXml);
				// The response template must match the request kind, so the same business flag
				// picks both.
				oSR  =	_SIManager.ParseResponse2(strResponseXML, (isbusiness) 
					? oConfigMgr.GetResponseTemplate("KEYRELSEARCH_BUSINESS") : oConfigMgr.GetResponseTemplate("KEYRELSEARCH_INDV"));
				ProgressBar.End();
			}
			catch(Exception Ex)
			{
				SmartUtil.LogException(Ex);
			}
			return oSR;
		}

		/// <summary>
		/// To get the removed records
		/// </summary>
		/// <param name="oPrevious">Before selection</param>
		/// <param name="oCurrent">After selection</param>
		/// <returns></returns>
		private SmartObjectArray GetRemovedRecords(SmartObjectArray oPrevious, SmartObjectArray oCurrent)
		{
			// Set difference by Id, keeping the order of oPrevious; for example previous {A, B, C}
			// and current {B} give {A, C}. An empty oCurrent returns every previous record.
			SmartObjectArray oRemoveRecords = new SmartObjectArray();
			try
			{
				for (int i = 0; i < oPrevious.Count; i++)
				{
					string strId = oPrevious.GetAt(i).Id;
					SmartObject oFoundMatch = oCurrent.GetById(strId);
					if(SmartObject.IsNull(oFoundMatch))
						oRemoveRecords.Add(oPrevious.GetAt(i));
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
			return oRemoveRecords;
		}

		/// <summary>
		/// Name        : ProcessKeyRel
		/// Description : This function is for processing the key relations of a selected email or key relation record.
		/// </summary>
		private void ProcessKeyRel()
		{
			try
			{
				// Works on the first selected row only; a row with a null Tag is an unmatched
				// address and has no relations to search.
				if(listView_Contacts.SelectedItems.Count == 0)
				{
					ProgressBar.End();
					EzMessageBox.ShowMessage(Handle,ResourceHelper.MSG_NOSELCONTACTS,string.Empty,ConfigManager.Instance.AppName);
					return;
				}

				ListViewItem oSelectedContactItem = listView_Contacts.SelectedItems[0] as ListViewItem;
				SmartObject oSelectedContact = (SmartObject)oSelectedContactItem.Tag;
				if(SmartObject.IsNull(oSelectedContact))
					return;

				SmartObjectArray oSOKeyRelations = SearchKeyRels(oSelectedContact);
                
				// Tested before the empty check so a failed request shows the server error instead
				// of the "no key relations" message.
				if (!_SIManager.IsResponseStatusOK)
				{
					ProgressBar.End();
					EzMessageBox.ShowMessage(Handle,_SIManager.GetLastErrorMessage(),string.Empty,ConfigManager.Instance.AppName);
					return;
				}
  
				if(SmartObjectArray.IsNullOrEmpty(oSOKeyRelations))
				{
					ProgressBar.End();
					EzMessageBox.ShowMessage(Handle,ResourceHelper.MSG_KEYREL_NOKERALTIONS,string.Empty,ConfigManager.Instance.AppName);
					return;
				}

				// Ids of rows already checked are marked selected in the search result so the
				// dialog opens with them ticked.
				string [] strPreviousSelectedContacts = UIManager.GetCheckedRecordIds(listView_Contacts);

				SetSelectedStatus(strPreviousSelectedContacts, oSOKeyRelations);
				UIManager.SetItemState(ref oSOKeyRelations, ref m_UnSelectedContacts, ref listView_Contacts);

				string strContactType = oSelectedContact.GetAttrValue(Attributes.CONTACTTYPE);
				bool bIsBusiness = (strContactType.Equals("1")) ? false : true;
				// A null result means the dialog was cancelled and nothing changes; an empty array
				// still goes on to remove rows.
				SmartObjectArray oSelectedKeyRel = ShowSOContacts(oSOKeyRelations, 
					(bIsBusiness) ?  m_SSInfoKeyRel_Bus : m_SSInfoKeyRel_Indv);
				if(oSelectedKeyRel == null)
					return;
                
				// Relations that were offered but left unchecked are taken out of the contacts
				// list; GetRecordIndex returns a negative index when such a relation has no row,
				// and that relation is skipped.
				SmartObjectArray oRemovedRecords = GetRemovedRecords(oSOKeyRelations, oSelectedKeyRel);
				for(int i=0; i<oRemovedRecords.Count; i++)
				{
					int nMatchIndex = UIManager.GetRecordIndex(listView_Contacts, oRemovedRecords.GetAt(i));
					if(nMatchIndex < 0)
						continue;
					UIManager.DeleteAt(listView_Contacts, nMatchIndex);
				}

				// Chosen relations are added with the highlight color, then the originating
				// contact's row is redrawn from its current attributes.
				InitContacts(oSelectedKeyRel, listView_Contacts, m_SSInfoContacts, true);
				UpdateList(oSelectedContact, listView_Contacts, m_SSInfoContacts);
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Updates the selected status of contacts or records in the searched object from the object contaning
		/// the selected contacts or records.
		/// </summary>
		/// <param name="oSelectedKeyrel">The object containing the selected contacts or records.</param>
		/// <param name="oSOKeyRelations">The object whose records need to be updated.</param>
		private void UpdateKeyRelSelectedStatus(SmartObject oSelectedKeyrel, SmartObject oSOKeyRelations)
		{
			try
			{
				// Only sets IsSelected to true for relations whose Id is found in oSelectedKeyrel;
				// flags already set are never cleared.
				for(int i = 0, nCount = oSOKeyRelations.ObjectCount; i< nCount; i++)
				{
					SmartObject oKeyrel = oSOKeyRelations.GetObjectAt(i);
					if(!SmartObject.IsNull(oSelectedKeyrel.GetObject(oKeyrel.Id)))
						oKeyrel.IsSelected = true;
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}
		#endregion

		#region Link and Remove Link Functions
		/// <summary>
		/// Name        : ProcessLinkedWith
		/// Description : This function is for processing linked with records of the selected contact.
		///				  What I mean by linked with is contacts linked to obejcts like policy, pcm etc
		/// </summary>
		/// <param name="nModule">for what module's record it processes</param>
		/// <returns>False if no records found else true</returns>
		private bool ProcessLinkedWith(int nModule)
		{
			// Returns false only when the module has no records for the contact; no selection, a
			// null Tag, a cancelled dialog and a thrown exception all return true, so callers show
			// "not found" only for the first case.
			ConfigManager oConfigManager = ConfigManager.Instance;
			SmartObject oSelectedContact = null;
			int nCount = listView_Contacts.SelectedIndices.Count;
			try
			{
				if(nCount == 0)
				{
					ProgressBar.End();
					EzMessageBox.ShowMessage(Handle,ResourceHelper.MSG_NOSELCONTACTS,string.Empty,ConfigManager.Instance.AppName);
					return true;
				}

				int nSelectedIndex = (int)listView_Contacts.SelectedIndices[0];
				oSelectedContact = (SmartObject)listView_Contacts.Items[nSelectedIndex].Tag;
				if(SmartObject.IsNull(oSelectedContact))
					return true;

				SmartObjectArray oSOLinkedRecords = m_Module.GetModuleRecordsForContact(nModule, oSelectedContact);
				if(SmartObjectArray.IsNullOrEmpty(oSOLinkedRecords))
				{
					return false;
				}

				string strLinkedWithIds = oSelectedContact.GetAttrValue(Attributes.LINKED_WITH); 
				// LINKED_WITH holds ids separated by ';'; for example "12;34;" splits into "12"
				// and "34", and empty pieces are dropped so an empty attribute gives an empty
				// array.
				string[] arrLinkedWithIds = strLinkedWithIds.Split(new char[]{';'}, StringSplitOptions.RemoveEmptyEntries);
				SetSelectedStatus(arrLinkedWithIds, oSOLinkedRecords);

				if(nModule == 8)
				{	//This is done to get the Meaningful status and Resolution value.
					//ex Status=100001 -> Pending
					//ex Resolution=100001 -> Fixed
					for(int i=0; i<oSOLinkedRecords.Count; i++)
					{
						SmartObject bug = oSOLinkedRecords.GetAt(i);
						string strStatus =  m_ChangeMgmt.GetBugStatus(bug.GetAttrValue(Attributes.STATUS));
						string strResolution =  m_ChangeMgmt.GetResolution(bug.GetAttrValue(Attributes.RESOLUTION));
						bug.SetAttrValue(Attributes.STATUS, strStatus);
						bug.SetAttrValue(Attributes.RESOLUTION, strResolution);
					}
				}
				else if(nModule == 11)
				{	//This is done to get the Meaningful status and Resolution value.
					//ex Status=1 -> Open				
					for(int i=0; i<oSOLinkedRecords.Count; i++)
					{
						SmartObject serreq = oSOLinkedRecords.GetAt(i);
						string strStatus =  m_ChangeMgmt.GetServiceReqStatus(serreq.GetAttrValue(Attributes.STATUS));
						string strSeverity =  m_ChangeMgmt.GetServiceReqSeverity(serreq.GetAttrValue(Attributes.SERVICEREQSEVERITY));
						serreq.SetAttrValue(Attributes.STATUS, strStatus);
						serreq.SetAttrValue(Attributes.SERVICEREQSEVERITY, strSeverity);
					}
				}
				else if(nModule == 5)
				{	//Opportunity
					for(int i=0; i<oSOLinkedRecords.Count; i++)
					{
						SmartObject opportunity = oSOLinkedRecords.GetAt(i);
						// Each opportunity record is stamped with the logged-in user name as
						// attribute CurrentUser before the selection dialog shows them.
						opportunity.SetAttrValue("CurrentUser", _SIManager.SOUserName);
					}
				}

				SmartObjectArray selectedRecords = ShowSOContacts(oSOLinkedRecords, m_Module.GetSSInfoForModule(nModule));
				// Null means the dialog was cancelled and the link stays as it was; an empty array
				// means the user cleared every check, which removes the link below.
				if(SmartObjectArray.IsNull(selectedRecords))
					return true;

				if(SmartObjectArray.IsNullOrEmpty(selectedRecords))
				{
					oSelectedContact.SetAttrValue(Attributes.LINKED_WITH, string.Empty);
					oSelectedContact.SetAttrValue(Attributes._LINKEDWITH, string.Empty);
				}
				else
				{
					// Only the first chosen record becomes the link: its Id goes into LINKED_WITH
					// and the module's display text into _LINKEDWITH, which is what the contacts
					// list shows.
					string strSelectedId = selectedRecords.GetAt(0).Id;
					if(!string.IsNullOrEmpty(strSelectedId))
					{
						string strDisplayText = m_Module.GetLinkedWithDisplayText(nModule, selectedRecords.GetAt(0));
						oSelectedContact.SetAttrValue(Attributes.LINKED_WITH, strSelectedId);
						oSelectedContact.SetAttrValue(Attributes._LINKEDWITH, strDisplayText);
					}
					else
					{
						oSelectedContact.SetAttrValue(Attributes.LINKED_WITH, string.Empty);
						oSelectedContact.SetAttrValue(Attributes._LINKEDWITH, string.Empty);
					}
				}
				
				UpdateList(oSelectedContact, listView_Contacts, m_SSInfoContacts);
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}

			return true;
		}

		/// <summary>
		/// Name        : ProcessLinkedActivity
		/// Description : This function is for processing linked activities of the selected contact.
		/// </summary>
		/// <returns>False if no activities found else true</returns>
		private bool ProcessLinkedActivity()		
		{
			// Same flow as ProcessLinkedWith, but the module query is narrowed by
			// m_ActSearchCondition and each activity's date and type are rewritten into display
			// text before the dialog.
			int	nModule = (int)eModules.Activity;
			ConfigManager oConfigManager = ConfigManager.Instance;
			SmartObject oSelectedContact = null;
			int nCount = listView_Contacts.SelectedIndices.Count;
			try
			{
				if(nCount == 0)
				{
					ProgressBar.End();
					EzMessageBox.ShowMessage(Handle,ResourceHelper.MSG_NOSELCONTACTS,string.Empty,ConfigManager.Instance.AppName);
					return true;
				}

				int nSelectedIndex = (int)listView_Contacts.SelectedIndices[0];
				oSelectedContact = (SmartObject)listView_Contacts.Items[nSelectedIndex].Tag;
				if(SmartObject.IsNull(oSelectedContact))
					return true;

				SmartObjectArray oSOLinkedRecords = m_Module.GetModuleRecordsForContact(nModule, oSelectedContact, m_ActSearchCondition);
				if(SmartObjectArray.IsNullOrEmpty(oSOLinkedRecords))
					return false;
				Hashtable oActivityTypeMap = m_ActivityInfo.ActivityTypeMap;
				for(int i=0; i<oSOLinkedRecords.Count; i++)
				{
					SmartObject activity = oSOLinkedRecords.GetAt(i);
					string s_date = activity.GetAttrValue(Attributes.DATE);
					// When the stored string carries no offset, DateTime.Parse yields an
					// unspecified kind and ToLocalTime treats it as UTC when converting.
					DateTime dt = DateTime.Parse(s_date);
					
					dt = dt.ToLocalTime();
					// All-day events and to-dos are shown as a date only, since
					// SmartUtil.DateTimeString is called with false for them and with true,
					// including the time, for every other activity.
					if(activity.GetAttrValue(Attributes.ALLDAYEVENT).Equals("1") 
						|| activity.GetAttrValue(Attributes.TODO).Equals("1"))
						s_date = SmartUtil.DateTimeString(dt, false);
					else s_date = SmartUtil.DateTimeString(dt, true);
					activity.SetAttrValue(Attributes.DATE, s_date);

					//Substitute the id with the text for activity types
					string strType = activity.GetAttrValue(Attributes.TYPE);
					// ActivityTypeMap maps type names to ids, so the type id is swapped for the
					// first key whose value equals it; an id with no match keeps its raw value.
					foreach(string key in oActivityTypeMap.Keys)
					{
						if(strType.Equals(oActivityTypeMap[key]))
						{
							activity.SetAttrValue(Attributes.TYPE, key);
							break;
						}
					}
				}

				string strLinkedWithIds = oSelectedContact.GetAttrValue(Attributes.LINKED_WITH); 
				string[] arrLinkedWithIds = strLinkedWithIds.Split(new char[]{';'}, StringSplitOptions.RemoveEmptyEntries);
				SetSelectedStatus(arrLinkedWithIds, oSOLinkedRecords);

				SmartObjectArray selectedRecords = ShowSOContacts(oSOLinkedRecords, m_Module.GetSSInfoForModule(nModule));
				if(SmartObjectArray.IsNull(selectedRecords))
					return true;

				if(SmartObjectArray.IsNullOrEmpty(selectedRecords))
				{
					oSelectedContact.SetAttrValue(Attributes.LINKED_WITH, string.Empty);
					oSelectedContact.SetAttrValue(Attributes._LINKEDWITH, string.Empty);
				}
				else
				{
					string strSelectedId = selectedRecords.GetAt(0).Id;
					if(!string.IsNullOrEmpty(strSelectedId))
					{
						string strDisplayText = m_Module.GetLinkedWithDisplayText(nModule, selectedRecords.GetAt(0));
						oSelectedContact.SetAttrValue(Attributes.LINKED_WITH, strSelectedId);
						oSelectedContact.SetAttrValue(Attributes._LINKEDWITH, strDisplayText);
					}
					else
					{
						oSelectedContact.SetAttrValue(Attributes.LINKED_WITH, string.Empty);
						oSelectedContact.SetAttrValue(Attributes._LINKEDWITH, string.Empty);
					}
				}

				UpdateList(oSelectedContact, listView_Contacts, m_SSInfoContacts);
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}

			return true;
		}
		#endregion

		#region Init Function
		/// <summary>
		/// Name        : PopulateKeywordInList
		/// Description : This function is for populating the keyword lookup to a comboBox.
		/// </summary>
		/// <returns>None</returns>
		private void PopulateKeywordInList()
		{
			try
			{
				// With keywords disabled the box is greyed out and no lookup is requested.
				if(!m_Flags.EnableKeyword)
				{
					comboBox_keyword.Enabled = false;
					return;
				}

				Hashtable kywordMap = _SIManager.GetLookupValues(eLookupId.KEYWORDS, false);
				// The empty entry is added to a sorted box, so it sorts first and index 0 means
				// "no keyword" when the lookup returned values.
				comboBox_keyword.Items.Clear();
				comboBox_keyword.Sorted = true;
				comboBox_keyword.Items.Add(string.Empty);
				if(kywordMap != null)
				{
					foreach(string key in kywordMap.Keys)
						comboBox_keyword.Items.Add(key);
					comboBox_keyword.SelectedIndex = 0;
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Name        : PopulateCategoryInList
		/// Description : This function is for populating the Category lookup to a comboBox.
		/// </summary>
		/// <returns>None</returns>
		private void PopulateCategoryInList()
		{
			try
			{
				if(!m_Flags.EnableCategory)
				{
					comboBox_category.Enabled = false;
					return;
				}

				// An empty key mapped to "0" is added when absent, so the blank choice, which
				// sorts first in the sorted box and is selected at index 0, still maps to an id in
				// btnPost_Click.
				Hashtable oCategoryMap_temp = _SIManager.GetLookupValues(eLookupId.CATEGORY, false);
				comboBox_category.Items.Clear();
				if(!oCategoryMap_temp.Contains(string.Empty))
					oCategoryMap_temp.Add(string.Empty, "0");
				if(oCategoryMap_temp!=null && oCategoryMap_temp.Count>0)
				{
					foreach(string key in oCategoryMap_temp.Keys)
						comboBox_category.Items.Add(key);
					comboBox_category.SelectedIndex = 0;
					m_CategoryMap = oCategoryMap_temp;
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Populates the tye of the activity
		/// </summary>
		private void PopulateActivityTypeList()
		{
			try
			{
				// After Clear the box is empty, so a blank first entry is added and index 0 is
				// mapped to activity id 0, which PopulateActivitySubTypeList treats as "all
				// subtypes".
				comboBox_Type.Items.Clear();
				Hashtable activityTypeMap = _SIManager.GetLookupValues(eLookupId.ACTIVITYTYPE, false);
				if(comboBox_Type.Items.Count == 0)
				{
					//Empty entry in Activity Type and SubType
					comboBox_Type.Items.Add(string.Empty);
					m_ActivityInfo.ActivityIndexMap.Add((int)0, (int)0);
				}
				if(activityTypeMap == null)
					return;
				// All names are inserted first and indexes are read in a second pass, because the
				// box is sorted and each insert can shift earlier positions; for example inserting
				// "Call" after "Meeting" moves "Meeting" from 1 to 2.
				foreach(string key in activityTypeMap.Keys)
					comboBox_Type.Items.Add(key);

                foreach (string key in activityTypeMap.Keys)
                {
					int nActivityId = SmartUtil.ToInt(activityTypeMap[key].ToString());
					int nIndex = comboBox_Type.Items.IndexOf(key);
					m_ActivityInfo.ActivityIndexMap.Add(nIndex, nActivityId);
                }

				//Check if we have a default Activity Type
				if(string.IsNullOrEmpty(m_UserProfile.TimeActDefType))
					comboBox_Type.SelectedIndex = 1; //Set the first as the default
				else
				{   //Find out the Activity Type by its ID
					//CASP 255 - default selected to the administrator default configured by security setup
					string text = string.Empty;
					string str_ActivityId = m_UserProfile.TimeActDefType;
					// The profile stores the default as an id, so the name is found by reverse
					// lookup; when no id matches, text stays empty, FindStringExact finds the
					// blank entry at 0, and the selection handler then reverts that choice to the
					// last type index.
					foreach (string key in activityTypeMap.Keys) 
					{
						if(str_ActivityId.Equals(activityTypeMap[key])) 
						{
							text = key;
							break;
						}
					}
					int index = comboBox_Type.FindStringExact(text); // exact match to the selected item
					comboBox_Type.SelectedIndex = index;
				}
				// Assigned last so that comboBox_Type_SelectedIndexChanged, which returns early
				// while this map is null, does nothing during the first population.
				m_ActivityInfo.ActivityTypeMap = activityTypeMap;
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Populates the subtype of the activity based on the typeindex
		/// </summary>
		/// <param name="nIndex">The type index of the activity.</param>
		private void PopulateActivitySubTypeList(int nIndex)
		{
			try
			{
				comboBox_subtype.Items.Clear();
				comboBox_subtype.Items.Add(string.Empty);
				// Converts the combo index to the activity id through ActivityIndexMap; id 0, the
				// blank entry, loads every subtype, any other id loads only the subtypes related
				// to it.
				nIndex = (int)m_ActivityInfo.ActivityIndexMap[nIndex];
				Hashtable activitySubTypeMap = null;
				if(nIndex==0)
					activitySubTypeMap = _SIManager.GetLookupValues(eLookupId.ACTIVITYSUBTYPE, false);
				else activitySubTypeMap = _SIManager.GetLookupRelationValues(eLookupId.ACTIVITYSUBTYPE, nIndex, false);
				if(activitySubTypeMap != null)
				{
					foreach(string key in activitySubTypeMap.Keys)
						comboBox_subtype.Items.Add(key);
					comboBox_subtype.SelectedIndex = 0; // default
					m_ActivityInfo.ActivitySubTypeMap = activitySubTypeMap;
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Populates the list of the Primary contacts currently selected
		/// </summary>
		private void PopulatePrimaryContactList()
		{
			try
			{
				// The current text is saved before the list is rebuilt so the choice survives when
				// checked contacts change.
				string selectedEntry = comboBox_primarycontact.Text;
				comboBox_primarycontact.Items.Clear();
				comboBox_primarycontact.Sorted = true;
				SmartObjectArray records = UIManager.GetSelectedRecords(listView_Contacts);
				if(SmartObjectArray.IsNullOrEmpty(records))
					return;

				comboBox_primarycontact.BeginUpdate();
				int nCount = records.Count;
				// With several checked contacts a blank entry is added, and in the sorted box it
				// comes first, letting the user leave the primary contact unset.
				if(nCount > 1)
					comboBox_primarycontact.Items.Add(string.Empty);
				for(int i=0; i< nCount; i++)
				{
					if(nCount == 1)
					{	//Entry empty for 1 contacts
						SmartObject entry = records.GetAt(i);
						comboBox_primarycontact.Items.Add(entry.GetAttrValue(XMLTags.FullName));
					}
					else
					{	
						SmartObject entry = records.GetAt(i);
						comboBox_primarycontact.Items.Add(entry.GetAttrValue(XMLTags.FullName));
					}
				}
				comboBox_primarycontact.EndUpdate();
				// A single contact is selected outright; otherwise the earlier name is found again
				// by exact text, and if it is gone FindStringExact gives -1, which clears the
				// selection.
				if (nCount == 1)
					comboBox_primarycontact.SelectedIndex = 0;
				else
				{
					int i = comboBox_primarycontact.FindStringExact(selectedEntry, -1);
					comboBox_primarycontact.SelectedIndex = i;
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}
		#endregion

		#region Function Related To Source Context

		/// <summary>
		/// Processes the current SmartObjectCurContact and SmartObjectCurContext. If the
		/// SmartObjectCurContext is of module License, PolicyInfor, PCM, Opportunity or 
		/// AccountMaster then the linked-with field of the particular contact is made
		/// to the text value of the primary-key field of the context module.
		/// </summary>
		/// <returns>None</returns>
		private void ProcessCurrentContext()
		{
			try
			{
				// Runs only for contact posting: when a contact and a context record are current,
				// the contact's link is preset to that record before the rows are built in Load.
				if(!ConfigManager.Instance.MailPosting) 	// only change for contact posting
				{
					string strCurContactId = _SIManager.GetSOCurContactId();
					if(string.IsNullOrEmpty(strCurContactId))
						return;
					string strCurContextId = _SIManager.GetSOCurContextId();
					if(string.IsNullOrEmpty(strCurContextId))
						return;
					// The context id is passed by reference and may be rewritten while its module
					// is resolved; 0 means the context belongs to no module handled here.
					int nModule = (int)SmartUtil.GetCurrentContextModule(ref strCurContextId);
					if (nModule == 0)
						return;

					string strTemplateId = string.Empty;
					string strPrimaryKey = string.Empty;
					ResponseTemplate oResponseTemplate = null;
					m_Module.GetDetailsForModule(nModule, ref strTemplateId, ref oResponseTemplate, ref strPrimaryKey);

					if(string.IsNullOrEmpty(strTemplateId))
						return;

                    XmlNode requestXml = _SIManager.LoadXMLTemplate(strTemplateId);
                    m_Module.SetRequestFilterForModule(nModule, strCurContactId, ref requestXml);
                    string strResponseXML = _SIManager.SendRequestXML(requestXml.OuterXml);

					//Parse the Response
					SmartObjectArray records  =	_SIManager.ParseResponse2(strResponseXML, oResponseTemplate);
					if(SmartObjectArray.IsNullOrEmpty(records))
						return;

					SmartObject record = null;
					// record is reset to null after every non-matching entry, so after the loop it
					// is null unless some record's Id equals the context id.
					for(int i = 0; i < records.Count; i++)
					{
						record = records.GetAt(i);
						if(record.Id.Equals(strCurContextId))
							break;
						record = null;
					}
					if(SmartObject.IsNull(record))
						return;
					//Check then record with strCurContactId, there change set LinkedId = strCurContextId.
					//Change the source text too.
					string contextModuleType =  m_Module.GetLinkedWithDisplayText(nModule, record);
					// Changes the entry in m_TotalRecords itself, so the link and source text show
					// when InitMailContacts later turns these records into rows.
					SmartObject contact = m_TotalRecords.GetById(strCurContactId);
					contact.SetAttrValue(Attributes.LINKED_WITH, strCurContextId);
					contact.SetAttrValue(Attributes._SOURCE, contextModuleType);
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}
		#endregion

		#region Data Structure Handling Functions
		/// <summary>
		/// Sets the selected property for the contacts in the SmartObjectArray
		/// </summary>
		/// <param name="selectedIds">List of contacts.</param>
		/// <param name="oSearchedRecords">Contact to be checked against.</param>
		/// <returns>None.</returns>
		private void SetSelectedStatus(string[] selectedIds, SmartObjectArray oSearchedRecords)
		{
			try
			{
				// Only sets IsSelected to true and never clears it; null or empty ids are skipped,
				// and every record sharing an id is marked, so duplicates are all selected.
				foreach(string strId in selectedIds)
				{
					if(string.IsNullOrEmpty(strId))
						continue;

					for(int j = 0; j <oSearchedRecords.Count; j++)
					{
                        SmartObject smtObj = oSearchedRecords.GetAt(j);
						if(smtObj.Id.Equals(strId))
                        {
							smtObj.IsSelected = true;
                        }
					}
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Gets the Id of the record whose name is currently selected in the primary contact combo box
		/// </summary>
		/// <returns>Id of the primary contact selected.</returns>
		private string PrimaryContactID()
		{
			// Finds the checked record whose FullName equals the combo text, so the match is by
			// display name, not by Id; an empty text or no match returns an empty string.
			string strPrimaryContactID = string.Empty;
			try
			{
				SmartObjectArray records = UIManager.GetSelectedRecords(listView_Contacts);
				if(SmartObjectArray.IsNullOrEmpty(records))
					return strPrimaryContactID;
				SmartObject primaryContact = records.GetByAttrValue(XMLTags.FullName, comboBox_primarycontact.Text);
				if(primaryContact != null)
					strPrimaryContactID = primaryContact.Id;
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
			return strPrimaryContactID;
		}
		#endregion

		/// <summary>
		/// Name        : RemoveLinkFromList
		/// Description : This function removes link with other object from selected contact, stored 
		///				  in the listview.
		/// </summary>
		/// <param name="listview">ListView to reset.</param>
		/// <returns>None.</returns>
		private void RemoveLinkFromList(ListView listview)
		{
			// Clears both the link id and its display text on the first selected contact and
			// redraws that row; a null Tag, an unmatched address, leaves it untouched.
			SmartObject oSelectedContact = null;
			int nCount = listView_Contacts.SelectedIndices.Count;
			try
			{
				if(nCount == 0)
				{
					ProgressBar.End();
					EzMessageBox.ShowMessage(Handle,ResourceHelper.MSG_NOSELCONTACTS,string.Empty,ConfigManager.Instance.AppName);
					return;
				}
				int nSelectedIndex = listView_Contacts.SelectedIndices[0];
				oSelectedContact = (SmartObject)listView_Contacts.Items[nSelectedIndex].Tag;
				if(SmartObject.IsNull(oSelectedContact))
					return;
				
				oSelectedContact.SetAttrValue(Attributes.LINKED_WITH, string.Empty);
				oSelectedContact.SetAttrValue(Attributes._LINKEDWITH, string.Empty);

				UIManager.UpdateList(oSelectedContact, listView_Contacts, m_SSInfoContacts);
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}	


		/// <summary>
		/// Name        : GetUserProfile
		/// Description : This function is for getting User Profile from database.
		/// </summary>
		/// <returns>None</returns>
		private void GetUserProfile()
		{
			try
			{
				// UserProfile is built here; InitFormControl calls this before the activity lists
				// and SetChildControlValues, which read m_UserProfile.
				m_UserProfile = new UserProfile();
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

			
		/// <summary>
		/// Set the ActivityReminder Time in the combo box
		/// </summary>
		private void SetReminderValue() 
		{
			string str_ActReminder = string.Empty;
			try 
			{
				// Type "1" or no default type uses the appointment alarm, "2" uses the call alarm,
				// and any other type leaves the reminder as it is; a missing alarm falls back to
				// "0 minutes".
				if(m_UserProfile.TimeActDefType.Equals("1") //Appointment
					|| string.IsNullOrEmpty(m_UserProfile.TimeActDefType)) 
				{
					if(string.IsNullOrEmpty(m_UserProfile.AlarmBeforeAppt))
						str_ActReminder = "0 minutes";
					else
						str_ActReminder = m_ActivityInfo.GetReminderFromMinutes(Convert.ToInt32(m_UserProfile.AlarmBeforeAppt));
					
					// GetReminderFromMinutes must return text identical to a combo item; a text
					// with no exact match gives index -1 and clears the selection, which
					// btnPost_Click records as an empty reminder.
					int index = comboBox_reminder.FindStringExact(str_ActReminder);
					comboBox_reminder.SelectedIndex = index;
				} 
				else if (m_UserProfile.TimeActDefType.Equals("2")) //Call
				{
					if (string.IsNullOrEmpty(m_UserProfile.AlarmBeforeCall))
						str_ActReminder = "0 minutes";
					else
						str_ActReminder = m_ActivityInfo.GetReminderFromMinutes(Convert.ToInt32(m_UserProfile.AlarmBeforeCall));

					int index =	comboBox_reminder.FindStringExact(str_ActReminder);
					comboBox_reminder.SelectedIndex = index;
				}
			} 
			catch(Exception ex) 
			{
				SmartUtil.LogException(ex);
			}
		}


		/// <summary>
		/// Checks whether the selected contact is already posted or not.
		/// </summary>
		/// <param name="oSelectedContact">Selected contact.</param>
		/// <returns>True in case already posted contact else false.</returns>
		private bool IsAlreadyPostedContact(SmartObject oSelectedContact)
		{
			bool bAlreadyPosted = false;
			try
			{
				if(oSelectedContact == null)
					return bAlreadyPosted;

				// Match is by Id only; a new contact with an empty Id matches only a posted entry
				// whose Id is also empty.
				SmartObject oMatchingPostedContact = m_AlreadyPostedContacts.GetById(oSelectedContact.Id);
				if(oMatchingPostedContact != null)
					bAlreadyPosted = true;
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
			return bAlreadyPosted;
		}
		
		/// <summary>
		/// Formats the date and time of birth/ phone number and preferred address for display
		/// </summary>
		/// <param name="oContactArray">SmartObjectArray containing multiple contacts</param>
		private void FormatSICols(ref SmartObjectArray oContactArray)
		{
			try
			{
				// Rewrites display attributes in place on each record before the search dialog
				// shows them; null entries are skipped.
				for(int i = 0; i < oContactArray.Count; i++)
				{
					SmartObject oContactRecord = oContactArray.GetAt(i);
					if(oContactRecord==null)
						continue;
					
					//format date
					string dob = oContactRecord.GetAttrValue(SearchContacts.Dob);
					if(!string.IsNullOrEmpty(dob))
					{
						// Convert.ToDateTime parses the stored value with the current culture and
						// the date is rewritten in Globals.ShortDateFormat.
						dob = Convert.ToDateTime(dob).ToString(Globals.ShortDateFormat);
						oContactRecord.SetAttrValue(SearchContacts.Dob, dob);
					}

					//preferred phone number
					string strAddress = string.Empty;
					string strCountryCode = string.Empty;
					string strAreaCode = string.Empty;
					string strPhoneNo = string.Empty;

					// Parts are joined with '-' and outer dashes trimmed: country "1", area "555",
					// number "0100" give "1-555-0100"; a number alone gives "-0100", trimmed to
					// "0100".
					strCountryCode = oContactRecord.GetAttrValue(SearchContacts.CountryCode);
					if(!string.IsNullOrEmpty(strCountryCode))
						strAddress = strCountryCode;

					strAreaCode = oContactRecord.GetAttrValue(SearchContacts.AreaCode);
					if(!string.IsNullOrEmpty(strAreaCode))
						strAddress = strAddress + "-" + strAreaCode;

					strPhoneNo = oContactRecord.GetAttrValue(SearchContacts.PhoneNo);
					if(!string.IsNullOrEmpty(strPhoneNo))
						strAddress = strAddress + "-" + strPhoneNo;

					strAddress=strAddress.Trim(new Char[] {'-'});
					oContactRecord.SetAttrValue(SearchContacts.PreferredPhone, strAddress);

					//Preferred Address
					string preferredAddress = string.Empty;
					System.Text.StringBuilder sb = new System.Text.StringBuilder();
					string str_Line1 = string.Empty;
					string str_Line2 = string.Empty;
					string str_Line3 = string.Empty;
					string str_City = string.Empty;
					string str_State = string.Empty;
					string str_Country = string.Empty;
					str_Line1 = oContactRecord.GetAttrValue(SearchContacts.Line1);
					if(!string.IsNullOrEmpty(str_Line1))
						sb.Append(str_Line1);
					str_Line2 = oContactRecord.GetAttrValue(SearchContacts.Line2);
					if(!string.IsNullOrEmpty(str_Line2))
					{
						sb.Append(", ");
						sb.Append(str_Line2);
					}
					str_Line3 = oContactRecord.GetAttrValue(SearchContacts.Line3);
					if(!string.IsNullOrEmpty(str_Line3))
					{
						sb.Append(", ");
						sb.Append(str_Line3);
					}
					str_City = oContactRecord.GetAttrValue(SearchContacts.City);
					if(!string.IsNullOrEmpty(str_City))
					{
						sb.Append(", ");
						sb.Append(str_City);
					}
					str_State = oContactRecord.GetAttrValue(SearchContacts.State);
					if(!string.IsNullOrEmpty(str_State))
					{
						sb.Append(", ");
						sb.Append(str_State);
					}
					str_Country = oContactRecord.GetAttrValue(SearchContacts.Country);
					if(!string.IsNullOrEmpty(str_Country))
					{
						sb.Append(", ");
						sb.Append(str_Country);
					}
					preferredAddress = sb.ToString();
					preferredAddress = preferredAddress.Trim(new Char[] {',' });
					oContactRecord.SetAttrValue(SearchContacts.PreferredAddress, preferredAddress);

					//prod key convert to text				
					string strProduct = oContactRecord.GetAttrValue(SearchContacts.Product);
					// The product key, present only when SearchSOContacts asked for it, is
					// replaced with its display text from m_ChangeMgmt.
					if(!string.IsNullOrEmpty(strProduct))
					{
						strProduct = m_ChangeMgmt.GetProduct(strProduct);
						oContactRecord.SetAttrValue(SearchContacts.Product, strProduct);
					}

				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// To set the start datetime and end datetime
		/// </summary>
		/// <param name="obj"></param>
		private void UpdateDateTime(DateTime obj)
		{
			try
			{
				// Target of the start picker's DateTimeHandler, so a change of start time is
				// pushed into the end picker.
				ezDateTimePicker_end.UpdateDateTime(obj);
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Populate the priority combo for activity
		/// </summary>
		private void PopulatePriorityList() 
		{
			try 
			{
				Hashtable priorityTypeMap = _SIManager.GetLookupValues(eLookupId.ACTIVITYPRIORITY, false);
				comboBox_priority.Items.Clear();
				// Each entry keeps its display text and lookup value as a ComboboxItem; the entry
				// whose value equals the string "2" becomes the default, and btnPost_Click reads
				// the value back from SelectedItem.
				foreach(string key in priorityTypeMap.Keys) 
				{
					ComboboxItem item = new ComboboxItem(key, priorityTypeMap[key]);
					comboBox_priority.Items.Add(item);
					if(object.Equals(priorityTypeMap[key], "2"))
						comboBox_priority.SelectedItem = item;
				}
			}
			catch(Exception ex) 
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// To get the search results for contact and businesses
		/// </summary>
		/// <returns></returns>
		private SmartObjectArray GoForContactSearch(string SearchExpr, string SearchExpr1, 
													FormSearchContacts oSOContacts)
		{
			// Returns null when the request failed or nothing was found, and otherwise one
			// SmartObject holding the named result arrays, which BtnSearch_Click reads back by
			// name.
			SmartObjectArray contactArray = new SmartObjectArray();

			SmartObjectArray primaryArray = null;
			SmartObjectArray secondaryArray = null;
			try
			{
				ProgressBar.Start(ResourceHelper.MSG_PROGRESS_SEARCH_CONTACT, this);
				primaryArray = SearchSOContacts(SearchExpr);

				if(!SmartObjectArray.IsNullOrEmpty(primaryArray))
				{
					// Names the primary array by the search type: "Contacts" for contact or both,
					// "Advisors" for advisor, "Businesses" otherwise; the secondary business
					// search is always named "Businesses".
					if(oSOContacts.ContactSearchType == eContactSearchType.CONTACT 
							|| oSOContacts.ContactSearchType == eContactSearchType.BOTH )
						primaryArray.Name = "Contacts";
					else if(oSOContacts.ContactSearchType == eContactSearchType.ADVISOR)
						primaryArray.Name = "Advisors";
					else
						primaryArray.Name = "Businesses";
				}
				if(!string.IsNullOrEmpty(SearchExpr1))
				{
					secondaryArray = SearchSOContacts(SearchExpr1);
					if(!SmartObjectArray.IsNullOrEmpty(secondaryArray))
						secondaryArray.Name = "Businesses";
				}
					
				// Only the last request's status is examined, so when a business search ran, its
				// status decides.
				if (!_SIManager.IsResponseStatusOK)
				{
					ProgressBar.End();
					EzMessageBox.ShowMessage(Handle,_SIManager.GetLastErrorMessage(),string.Empty,ConfigManager.Instance.AppName);
					return null;
				}
				if(SmartObjectArray.IsNullOrEmpty(primaryArray) 
					&& SmartObjectArray.IsNullOrEmpty(secondaryArray)) 
				{
					ProgressBar.End();
					// With creation allowed the user is offered a new contact, prefilled from the
					// names the search stored in m_NewContactInfo; either way null is returned.
					if (_SIManager.DisableContactCreation)
					{
						EzMessageBox.ShowMessage(ResourceHelper.MSG_CONTACT_NOCONTACTFOUND, 
							ConfigManager.Instance.AppName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					else
					{
						DialogResult createmsg = EzMessageBox.ShowMessage(ResourceHelper.MSG_CONTACT_NOCONTACTFOUND_MP, 
							ConfigManager.Instance.AppName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
						if(createmsg == DialogResult.OK)
							AddNewContactToSO();
					}
					return null;
				}

				ProgressBar.End();
				SmartObject oNewObject = new SmartObject();
				// Both arrays go into one wrapper object, giving the grouped dialog one section
				// per named array.
				oNewObject.AppendSmartObjectArray(primaryArray);
				oNewObject.AppendSmartObjectArray(secondaryArray);
				contactArray.Add(oNewObject);
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
			return contactArray;
		}

		/// <summary>
		/// To search the contacts in SO
		/// </summary>
		/// <param name="condition"></param>
		/// <returns></returns>
		private SmartObjectArray SearchSOContacts(string condition)
		{
			SmartObjectArray contactArray = null;
			try
			{
				XmlNode requestXml = _SIManager.LoadXMLTemplate(SIRequestXMLIds.SearchContacts);
				XmlNode currentNode = requestXml.SelectSingleNode(SearchContacts.SearchExpr);
				// The caller's condition is appended to whatever the search expression node
				// already holds in the template.
				currentNode.InnerXml += condition;
				// When the server exposes a product property, an empty Product element is added so
				// the response carries it for FormatSICols to translate.
				if (_SIManager.HasContactProductProp)
				{
					//insert product into Contact Group
					XmlNode oContactNode = requestXml.SelectSingleNode(SearchContacts.Contact);
					oContactNode.InnerXml += "<Product/>";

				}
				string xmlString = requestXml.OuterXml;
				string strResponseXML = _SIManager.SendRequestXML(xmlString);
				contactArray = _SIManager.ParseResponse2(strResponseXML, ConfigManager.Instance.GetResponseTemplate("SEARCHCONTACTS"));
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
			return contactArray;
		}


		/// <summary>
		/// Checks the value for optOut in email and Returns a bool for opt in/out
		/// </summary>
		/// <param name="oMailInfo"></param>
		/// <param name="EmailSource"></param>
		/// <returns>True if opted</returns>
		private bool GetOptedOption(SmartObject oMailInfo, string EmailSource)
		{
			// Returns true when the header field the address came from has its flag set by
			// SmartUtil.GetOptedOption, or when the source is the fallback contact label;
			// InitMailContacts drops a contact when this returns false.
			bool bOptOut = false;
			try
			{
				bool From = false; 
				bool To=false; 
				bool CC=false; 
				bool BCC=false;
				SmartUtil.GetOptedOption(oMailInfo, ref From, ref To, ref CC, ref BCC);

				if(EmailSource.CompareTo(MailProp.From) == 0 & From)
					bOptOut = true;
				else if(EmailSource.CompareTo(MailProp.To) == 0 & To)
					bOptOut = true;
				else if(EmailSource.CompareTo(MailProp.CC) == 0 & CC)
					bOptOut = true;
				else if(EmailSource.CompareTo(MailProp.BCC) == 0 & BCC)
					bOptOut = true;
				else if(EmailSource.CompareTo(ResourceHelper.LBL_CONTACT_SMARTOFFICE_TEXT) == 0)
					bOptOut = true;
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
			return bOptOut;
		}


		private void AddNewContactToSO()
		{
			try
			{
				// A search type of "0" means no type was chosen, so the user must pick one first;
				// cancelling that prompt stops creation.
				string sTypes = m_NewContactInfo.GetAttrValue("SearchType");
				if(sTypes.CompareTo("0") == 0)
				{
					FrmContactType oFrmType = new FrmContactType();
					if(oFrmType.ShowDialog() != DialogResult.OK)
						return;
					m_NewContactInfo.SetAttrValue("SearchType", String.Format("{0}", oFrmType.ContactSearchType));
				}


				// This procedure will call when click on new contact button. We can use this procedure to update record in SO.
				// To do so, first gets the selected rows index information on listview. 
				// The index is stored in the object m_NewContactInfo. Then, using index, get the updated email address 
				// from the listview and store it in the xml for update.
				string slistViewIndex;

				//Selected item from listview
				slistViewIndex = m_NewContactInfo.GetAttrValue("Index");
				// Here looking for the process that we should update items in the email address field.
				if(!string.IsNullOrEmpty(slistViewIndex))
				{
					// The stored index points at the unmatched address row; its column 4 is read
					// as the address for the new contact.
					int nSelectedItemIndex;
					nSelectedItemIndex = Convert.ToInt32(slistViewIndex);
					ListViewItem lvi = listView_Contacts.Items[nSelectedItemIndex];

					string strEmail;
					// Email Address
					strEmail = lvi.SubItems[4].Text;
					if(!string.IsNullOrEmpty(strEmail))
					{
						// Creating a new contact in the SO
						SmartObject oNewContact = CreateSOContact(strEmail);
						if(oNewContact != null)
						{
							// A resolved row is turned black and gets the new object as Tag, so it
							// counts as a real contact for checking and the toolbar from then on.
							lvi.ForeColor = Color.FromArgb(0xFF,0x00,0x00,0x00);
							lvi.Tag = oNewContact;
							// Now update this item in the listview
							UpdateList(oNewContact,listView_Contacts,m_SSInfoContacts);
							if(MailContactCount != 0)
								MailContactCount -= 1;
							// Clearing the index stops a later search from updating the same row
							// again.
							m_NewContactInfo.SetAttrValue("Index", "");
						}
					}
				}
				else
				{
					//Means that the contact is created from "Create Contact" menu
					string strEmail = string.Empty;
					// With no row chosen the contact is created without a preset address and added
					// as a new highlighted row.
					SmartObject oNewContact = CreateSOContact(strEmail);
					if(oNewContact!=null)
					{
						SmartObjectArray oNewObjectArray = new SmartObjectArray();
						oNewObjectArray.Add(oNewContact);
						InitContacts(oNewObjectArray, listView_Contacts, m_SSInfoContacts);
					}
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// This function is for updating contact email index in the MailAttachement on SO Database
		/// </summary>
		/// <param name="oSelectedContacts">Object conrainf the selected contacts.</param>
		/// <param name="sIndex">The index of the listview item to update its email.</param>
		/// <returns>True on success else false.</returns>
		private bool UpdateRecordInSO(SmartObjectArray oSelectedContacts, string sIndex)
		{
			bool bSkip = false;
			try
			{
				// Returns true only when the server accepted the address update; the address comes
				// from column 4 of the row at sIndex and is written to the first selected contact.
				int nIndex = Convert.ToInt32(sIndex);
				ListViewItem lvi = listView_Contacts.Items[nIndex];
				string strAddress = lvi.SubItems[4].Text;

				if(SmartObjectArray.IsNullOrEmpty(oSelectedContacts))
					return bSkip;

				SmartObject oSelectedObject = oSelectedContacts.GetAt(0);
				if(oSelectedObject == null)
					return bSkip;

				XmlNode updateContactXml = _SIManager.LoadXMLTemplate(SIRequestXMLIds.UpdateContact);
				_SIManager.SetNodeValue(updateContactXml, Contact.Id, oSelectedObject.Id);
				_SIManager.SetNodeValue(updateContactXml, Contact.Address, strAddress);
				_SIManager.SendRequestXML(updateContactXml.OuterXml);
				if (!_SIManager.IsResponseStatusOK)
				{
					ProgressBar.End();
					UIManager.ShowMessage(_SIManager.GetLastErrorMessage());
					return bSkip;
				}

				if(oSelectedObject!=null)
				{
					oSelectedObject.SetAttrValue(Attributes.ADDRESS, strAddress);
					// The row's first column, its header source, moves onto the contact so the
					// refreshed row keeps showing where the address came from.
					oSelectedObject.SetAttrValue(Attributes._SOURCE, lvi.SubItems[0].Text);
					lvi.ForeColor = Color.FromArgb(0xFF,0x00,0x00,0x00);
					lvi.Tag = oSelectedObject;
					// Now update this item in the listview
					UpdateList(oSelectedObject,listView_Contacts,m_SSInfoContacts);
					if(MailContactCount != 0)
						MailContactCount -= 1;
					m_NewContactInfo.SetAttrValue("Index", "");

					bSkip = true;
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
			return bSkip;
		}


		public SmartObject SOMailInfo
		{
			set { m_SOMailInfo = value;	}
		}
		public SmartObjectArray SelectedContacts
		{
			get {	return m_SelectedContacts;	}
		}
		public SmartObjectArray AlreadyPostedContacts
		{
			get {	return m_AlreadyPostedContacts;	}
		}
		public SmartObjectArray TotalRecord
		{
			get {	return m_TotalRecords; }
		}
		public string Keyword
		{
			get {	return m_Keyword; }
		}
		public string Category
		{
			get { return m_Category; }
		}
		public string SubjectDesc
		{
			get	{ return m_Subject_Desc; }
			set { m_Subject_Desc = value; }
		}

		public ActivityInfo GetActivityInfo
		{
			get { return m_ActivityInfo; }
		}
		
		#region Function to get the selected Advices from record tags

		/// <summary>
		/// Name        : SelectedAdviceIds		  
		/// Description : List of Advices selected from record tags	(Id's)
		/// </summary>
		/// <returns>None.</returns>
		public System.Collections.Generic.List<string> SelectedAdviceIds
		{
			get
			{
				return _SelectedAdviceIds;
			}
		}

		/// <summary>
		/// Name        : RecordNotes
		/// Description : List of Notes entered in record tags
		/// </summary>
		/// <returns>None.</returns>
		public string RecordTagNotes
		{
			get
			{
                return _RecordTagNote;
			}
			set
			{
				_RecordTagNote = value;
			}
		}
		#endregion

		/// <summary>
		/// Name        : SetFlags (WriteOnly property)
		/// Description : Sets the current flags of the form.
		/// </summary>
		/// <returns>None.</returns>
		public Flags SetFlags
		{
			// Must be set before the form is shown, since the Load handler and btnPost_Click use
			// the flags without checking for null.
			set	{ m_Flags = value;	}
		}

		public string SelectedOfficeId
		{
			get { return m_SelectedOfficeId; }
		}

		/// <summary>
		/// These Add methods must be called before the form loads, because the Load handler reads
		/// the collections once when it builds the lists.
		/// </summary>
		public void AddRecords(SmartObjectArray records)
		{
			m_TotalRecords.Add(records);
		}
		public void AddAlreadyPostedContacts(SmartObjectArray records)
		{
			m_AlreadyPostedContacts.Add(records);
		}
		public void AddAttachments(SmartObjectArray records)
		{
			m_MailAttachment.Add(records);
		}
		public void AddSOMailInfo(SmartObject record)
		{
			m_SOMultipleMailInfo.Add(record);
		}


		/// <summary>
		/// Name        : FormContacts
		/// Description : Form contacts constructor.
		/// </summary>
		/// <returns>None.</returns>
		public FormContacts(int eUIOption)
		{
			// Controls are created first; m_Flags and m_UserProfile stay null here and are
			// supplied by SetFlags and, for mail posting, by GetUserProfile during Load.
			InitializeComponent();
			m_UIOption  = eUIOption;
			m_SOMailInfo = new SmartObject();
			m_NewContactInfo = new SmartObject();
			m_SOMultipleMailInfo = new SmartObjectArray();
			m_TotalRecords = new SmartObjectArray();
			m_AlreadyPostedContacts = new SmartObjectArray();			
			m_MailAttachment = new SmartObjectArray();
			m_Keyword = string.Empty;
			m_Category = string.Empty;
			m_Subject_Desc = string.Empty;
			m_ActSearchCondition = string.Empty;
			m_CategoryMap = new Hashtable();
			m_Flags = null;
			m_bHasPolicy  = false;
			m_bHasPCM  = false;
			m_bSingleCheck = false;
			m_UserProfile = null;
			m_ActivityInfo = new ActivityInfo();
			m_ChangeMgmt = new ChangeMgmt();
			m_UnSelectedContacts = null;

			m_Module = new Module();

			m_SelectedOfficeId = string.Empty;
		}
				
		#region - Toolbar Button events -
		private void BtnSearch_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!CheckServer())
					return;
				int nType =0;
				// The search dialog, request and not-found handling all happen in SearchSOContact;
				// a null or empty result means cancel, failure or no match.
				SmartObjectArray contactArray = SearchSOContact(ref nType);
				if(SmartObjectArray.IsNullOrEmpty(contactArray))
					return;
				//SelectedContact Id array
				string[] strPreviousSelectedContacts = UIManager.GetCheckedRecordIds(listView_Contacts);
				//Filters out the selected Contact from the search result
				//This is in case the newly added contact is one of the search result
				SmartObject result = contactArray.GetAt(0);
				// Rows already checked are preselected in each named result group so the dialog
				// opens with them ticked.
				SmartObjectArray searchedContacts = result.GetArrayByName("Contacts");
				if(!SmartObjectArray.IsNullOrEmpty(searchedContacts))
					SetSelectedStatus(strPreviousSelectedContacts, searchedContacts );
				searchedContacts = result.GetArrayByName("Businesses");
				if(!SmartObjectArray.IsNullOrEmpty(searchedContacts))
					SetSelectedStatus(strPreviousSelectedContacts, searchedContacts );
				searchedContacts = result.GetArrayByName("Advisors");
				if(!SmartObjectArray.IsNullOrEmpty(searchedContacts))
					SetSelectedStatus(strPreviousSelectedContacts, searchedContacts );
				//Shows the Search Results
				SmartObjectArray oSelectedContacts =  ShowSOContacts(contactArray, m_SSInfoSOContact);
				// In multi-select mode the chosen contacts are added straight away; in
				// single-select mode adding waits until the address update path below has had its
				// turn.
				if(!m_bSingleCheck)
				{
					UIManager.SetItemState(ref oSelectedContacts, ref m_UnSelectedContacts, ref listView_Contacts);
					InitContacts(oSelectedContacts, listView_Contacts, m_SSInfoContacts);
				}

				string strMailIndex = m_NewContactInfo.GetAttrValue("Index");
				// When an unmatched address row is selected and the New option bit is set, the
				// chosen contact gets that address on the server and replaces the row.
				if(!string.IsNullOrEmpty(strMailIndex) && ((m_UIOption & (int)eToolbar_ViewOption.New) == (int) eToolbar_ViewOption.New))
				{
					if(UpdateRecordInSO(oSelectedContacts, strMailIndex))
						m_bSingleCheck = false;
					//*Note - If I put the other UIManager.SetItemState and InitContacts in "else" block here
					//the list was not updating properly
				}
				else if(m_bSingleCheck)
				{
					UIManager.SetItemState(ref oSelectedContacts, ref m_UnSelectedContacts, ref listView_Contacts);
					InitContacts(oSelectedContacts, listView_Contacts, m_SSInfoContacts);
				}
				SmartUtil.SetFocus(this.Handle);
				listView_Contacts.Select();
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}
		private void BtnKeyRel_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!CheckServer())
					return;
				ProcessKeyRel();
				SmartUtil.SetFocus(this.Handle);
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}
		private void BtnPCM_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!CheckServer())
					return;

				// The user needs modify rights on the module before a link can be changed.
				if(!_SIManager.HasModifyRight(Tortaza.SmartOffice.Client.SmartOfficeClientLib.Constants.eSOModuleID.PCM))
				{
					EzMessageBox.ShowMessage(Handle, ResourceHelper.MSG_NO_PCM_RIGHT, ConfigManager.Instance.AppName, 
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				bool findResult = ProcessLinkedWith((int)eModules.PCM);
                
				// The request status is checked before the not-found flag because a failed request
				// also yields no records.
				if (!_SIManager.IsResponseStatusOK)
				{
					ProgressBar.End();
					EzMessageBox.ShowMessage(Handle, _SIManager.GetLastErrorMessage(), string.Empty, ConfigManager.Instance.AppName);
					return;
				}

				if(!findResult)
				{
					ProgressBar.End();
					EzMessageBox.ShowMessage(Handle,ResourceHelper.MSG_CONTACTS_NOPCM,string.Empty,ConfigManager.Instance.AppName);
				}

				SmartUtil.SetFocus(this.Handle);
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// To get the policy records associated with the selected contacts
		/// </summary>
		private void BtnPolicy_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!CheckServer())
					return;

				if(!_SIManager.HasModifyRight(Tortaza.SmartOffice.Client.SmartOfficeClientLib.Constants.eSOModuleID.POLICY))
				{
					EzMessageBox.ShowMessage(Handle, ResourceHelper.MSG_NO_POLICY_RIGHT, ConfigManager.Instance.AppName, 
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				bool findResult = ProcessLinkedWith((int)eModules.Policy);

				if (!_SIManager.IsResponseStatusOK)
				{
					ProgressBar.End();
					EzMessageBox.ShowMessage(Handle, _SIManager.GetLastErrorMessage(), string.Empty, ConfigManager.Instance.AppName);
					return;
				}

				if(!findResult)
				{
					ProgressBar.End();
					EzMessageBox.ShowMessage(Handle,ResourceHelper.MSG_CONTACTS_NOPOLICY,string.Empty,ConfigManager.Instance.AppName);
				}

				SmartUtil.SetFocus(this.Handle);
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Name : BtnPolicyCase_Click
		/// Description : Shows the UI based on the Search Criteria passed..
		/// </summary>		
		/// <param name="sender">Sender object.</param>
		/// <param name="e">Click arguments.</param>
		/// <returns>void.</returns>
		private void BtnPolicyCase_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!CheckServer())
					return;			

				if(!_SIManager.HasModifyRight(Tortaza.SmartOffice.Client.SmartOfficeClientLib.Constants.eSOModuleID.POLICY))
				{
					EzMessageBox.ShowMessage(Handle, ResourceHelper.MSG_NO_POLICY_RIGHT, ConfigManager.Instance.AppName, 
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				int nSearchType = 0;
				string strDisplaytext = string.Empty;				
				// Search type 1 searches by contact name and 2 by policy number; strDisplaytext is
				// the text shown above the results.
				SmartObjectArray matchPolicyPCM = Util.SmartUtil.SearchSOPolicyPCM(ref nSearchType, ref strDisplaytext);

				if(SmartObjectArray.IsNullOrEmpty(matchPolicyPCM))
					return;

				//The second array is seperated as in order to show the desc we need to do extra formatting
				if(nSearchType == 2)
				{
					SmartObject resultObject = matchPolicyPCM.GetAt(0);
					if(resultObject != null)
					{
						SmartObjectArray filteredArray = null;
						SmartObjectArray searchedResult = resultObject.GetArrayByName("Policies");
						if(!SmartObjectArray.IsNullOrEmpty(searchedResult))
						{
							filteredArray = Util.SmartUtil.FilterPolicyPCMRecords(searchedResult);
							resultObject.RemoveSmartObjectArray(searchedResult);
							filteredArray.Name = "Policies";
							resultObject.AppendSmartObjectArray(filteredArray);
						}
						searchedResult = resultObject.GetArrayByName("PendingCases");
						if(!SmartObjectArray.IsNullOrEmpty(searchedResult))
						{
							filteredArray = Util.SmartUtil.FilterPolicyPCMRecords(searchedResult);
							resultObject.RemoveSmartObjectArray(searchedResult);
							filteredArray.Name = "PendingCases";
							resultObject.AppendSmartObjectArray(filteredArray);
						}
					}
				}

				SSInfo formInfo = null;
				// policy PCM
				if(nSearchType == 1)
					formInfo =	ConfigManager.Instance.GetFormInfo(SSInfoIds.Policy_PCM_Using_ContactName);
				else if(nSearchType == 2) 
					formInfo =	ConfigManager.Instance.GetFormInfo(SSInfoIds.Policy_PCM_Using_PNO);
					
				SmartObjectArray selectedRecords = ShowSORecords(matchPolicyPCM, formInfo, strDisplaytext);
				if(SmartObjectArray.IsNullOrEmpty(selectedRecords))
					return;

				for(int i = 0; i < selectedRecords.Count; i++)
				{
					SmartObject oMatch = selectedRecords.GetAt(i);
					if(oMatch==null)
						continue;
					// Each chosen record gets its policy display text in _LINKEDWITH before being
					// added as a highlighted row.
					string strDisplayText = m_Module.GetLinkedWithDisplayText((int)eModules.Policy , oMatch);
					oMatch.SetAttrValue(Attributes._LINKEDWITH, strDisplayText);
				}
				UIManager.SetItemState(ref selectedRecords, ref m_UnSelectedContacts, ref listView_Contacts);
				InitContacts(selectedRecords, listView_Contacts, m_SSInfoContacts);
				SmartUtil.SetFocus(this.Handle);
				listView_Contacts.Select();
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		private void BtnInvestment_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!CheckServer())
					return;
				bool findResult = ProcessLinkedWith((int)eModules.Investment);
                
				if (!_SIManager.IsResponseStatusOK)
				{
					ProgressBar.End();
					EzMessageBox.ShowMessage(Handle, _SIManager.GetLastErrorMessage(), string.Empty, ConfigManager.Instance.AppName);
					return;
				}

				if(!findResult)
				{
					ProgressBar.End();
					EzMessageBox.ShowMessage(Handle,ResourceHelper.MSG_CONTACTS_NOINVESTMENT,string.Empty,ConfigManager.Instance.AppName);
				}
				SmartUtil.SetFocus(this.Handle);
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}
		private void BtnAcctMaster_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!CheckServer())
					return;
				bool findResult = ProcessLinkedWith((int)eModules.AccountMaster);
                
				if (!_SIManager.IsResponseStatusOK)
				{
					ProgressBar.End();
					EzMessageBox.ShowMessage(Handle, _SIManager.GetLastErrorMessage(), string.Empty, ConfigManager.Instance.AppName);
					return;
				}

				if(!findResult)
				{
					ProgressBar.End();
					EzMessageBox.ShowMessage(Handle,ResourceHelper.MSG_CONTACTS_NOACCTMASTER,string.Empty,ConfigManager.Instance.AppName);
				}
				SmartUtil.SetFocus(this.Handle);
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}
		private void BtnOpportunity_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!CheckServer())
					return;
				bool findResult = ProcessLinkedWith((int)eModules.Opportunity);
				if (!_SIManager.IsResponseStatusOK)
				{
					ProgressBar.End();
					EzMessageBox.ShowMessage(Handle, _SIManager.GetLastErrorMessage(), string.Empty, ConfigManager.Instance.AppName);
					return;
				}
				if(!findResult)
				{
					ProgressBar.End();
					EzMessageBox.ShowMessage(Handle,ResourceHelper.MSG_CONTACTS_NOOPPORTUNITY,string.Empty,ConfigManager.Instance.AppName);
				}
				SmartUtil.SetFocus(this.Handle);
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}



		private void BtnActivity_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!CheckServer())
					return;

				FormSearchActivities oFrmSearchActivity = new FormSearchActivities();
				oFrmSearchActivity.SetAcivityInfo = m_ActivityInfo;
				
				// The search dialog is shown again after each empty result until the user cancels
				// or a search finds activities.
				DialogResult dlgResult = DialogResult.OK;
				do
				{
					dlgResult = oFrmSearchActivity.ShowDialog();
					if(dlgResult == DialogResult.OK)
					{
						m_ActSearchCondition = oFrmSearchActivity.SIExpr;
						bool findResult = ProcessLinkedActivity();

						if (!_SIManager.IsResponseStatusOK)
						{
							ProgressBar.End();
							EzMessageBox.ShowMessage(Handle, _SIManager.GetLastErrorMessage(), string.Empty, ConfigManager.Instance.AppName);
							return;
						}

						if(!findResult)
						{
							ProgressBar.End();
							EzMessageBox.ShowMessage(Handle,ResourceHelper.MSG_CONTACTS_NOACTIVITY,string.Empty,ConfigManager.Instance.AppName);
						}
						else
						{
							SmartUtil.SetFocus(this.Handle);
							break;
						}
					}
				}
				while(dlgResult != DialogResult.Cancel);

			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		private void DeleteFromList(ListView listview)
		{
			try
			{
				// Items are removed from the last selected to the first because each removal
				// shrinks SelectedItems and would shift the indexes still to be visited.
				int nCount = listview.SelectedItems.Count;
				if(nCount == 0)
				{
					ProgressBar.End();
					EzMessageBox.ShowMessage(Handle,ResourceHelper.MSG_CONTACT_REMOVE,string.Empty,ConfigManager.Instance.AppName);
					return;
				}
				// Go through listview and remove the selected index items
				// Do this way for all selected items.
				for(int i = (nCount - 1); i >= 0; i--)
				{
					ListViewItem sitems = listview.SelectedItems[i];
					if(sitems != null)
						UIManager.DeleteAt(listview, sitems.Index);
				}
				UpdateCheckAllBtn();
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		private void BtnCheckAll_Click(object sender, System.EventArgs e)
		{
			try
			{
	
				// The button's current text tells the direction: showing "tag all" checks every
				// row, otherwise every row is unchecked.
				bool bResult = (BtnCheckAll.Text == ResourceHelper.BTN_TEXT_TAGALL) ? true : false;
				UIManager.CheckAll(listView_Contacts, bResult);
				UpdateCheckAllBtn();
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		private void btnPost_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!CheckServer())
					return;

				// Without posting rights the user may go on or cancel; No closes the dialog with
				// Cancel.
				if (!_SIManager.HasPostingRights)
				{
					DialogResult result = EzMessageBox.ShowMessage(Handle, ResourceHelper.MSG_NO_ADDSMARTPADRIGHT, 
						ConfigManager.Instance.AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if(result == DialogResult.No)
					{
						DialogResult = DialogResult.Cancel;
						Close();
						return;
					}				
				}

				// With no contact checked, OK returns to the form and Cancel posts anyway.
				if(listView_Contacts.CheckedItems.Count == 0 && !m_Flags.HideContactUI)
				{
					ProgressBar.End();
					DialogResult result = EzMessageBox.ShowMessage(Handle,ResourceHelper.MSG_CONTACT_NOSELCONTACTS,
						ConfigManager.Instance.AppName,MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
					if(result == DialogResult.OK)
						return;
				}

				//If there is no file and not selecting any files
				if(!ConfigManager.Instance.MailPosting && listView_ViewAttachments.Items.Count == 0)
				{
					ProgressBar.End();
					DialogResult result = EzMessageBox.ShowMessage(Handle,ResourceHelper.MSG_FILE_NOSELECTION,
						ConfigManager.Instance.AppName,MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
					if(result == DialogResult.OK)
						return;
				}

				m_SelectedContacts = UIManager.GetSelectedRecords(listView_Contacts);
				string officeId = string.Empty;
				// Contacts from more than one office cannot be posted together; the single office
				// id found is kept for SelectedOfficeId.
				if(SmartUtil.GetContactsOffices(ref m_SelectedContacts, ref officeId) > 1)
				{
					ProgressBar.End();
					DialogResult result = EzMessageBox.ShowMessage(Handle,ResourceHelper.MSG_MULTIPLE_OFFICE, ConfigManager.Instance.AppName,
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
				m_SelectedOfficeId = officeId;
				m_Keyword = comboBox_keyword.Text;
				// Maps the category text back to its id; the blank entry maps to "0".
				m_Category=(string)m_CategoryMap[comboBox_category.Text];
				m_Subject_Desc = textBox_subject_desc.Text;
				m_Flags.MarkPrivate = checkBox_markprivate.Checked;
				m_Flags.ShareDoc = checkBox_sharedoc.Checked;

				//* NOTE - doing this for contact posting where can't select services and otherwise cannot change
				//check values if there is a mail
				if(ConfigManager.Instance.MailPosting)	
				{
					m_ActivityInfo.ActivityType = comboBox_Type.Text.Trim();
					m_ActivityInfo.ActivitySubType = comboBox_subtype.Text.Trim();
					m_ActivityInfo.IsConfirm = checkBox_confirm.Checked;
					m_ActivityInfo.Status = comboBox_status.Text.Trim();
					m_ActivityInfo.StartTime = ezDateTimePicker_start.DateAndTime;
					m_ActivityInfo.EndTime = ezDateTimePicker_end.DateAndTime;
					m_ActivityInfo.FullName = comboBox_primarycontact.Text;
					m_ActivityInfo.PrimaryContactID = PrimaryContactID();
					// The priority value comes from the ComboboxItem, not its display text.
					m_ActivityInfo.Priority = Convert.ToString((comboBox_priority.SelectedItem as ComboboxItem).Value);
					// Index -1 means no reminder text matched, recorded as an empty reminder.
					if(comboBox_reminder.SelectedIndex == -1)
						m_ActivityInfo.Reminder = string.Empty;
					else m_ActivityInfo.Reminder = comboBox_reminder.Text;
					m_ActivityInfo.IsUntimedActivity = checkBox_Untimed.Checked;

				}
				DialogResult = DialogResult.OK;
				Close();
			}
			catch(Exception)
			{
			}
		}


		private void btnCancel_Click(object sender, System.EventArgs e)
		{
		
			// Sets the dialog result explicitly, then closes.
			DialogResult = DialogResult.Cancel;
			Close();
		}

		
		private void BtnChangeMgmt_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!CheckServer())
					return;
				bool findResult = ProcessLinkedWith((int)eModules.ChangeMgmt);
                
				if (!_SIManager.IsResponseStatusOK)
				{
					ProgressBar.End();
					EzMessageBox.ShowMessage(Handle, _SIManager.GetLastErrorMessage(), string.Empty, ConfigManager.Instance.AppName);
					return;
				}

				if(!findResult)
				{
					ProgressBar.End();
					EzMessageBox.ShowMessage(Handle,ResourceHelper.MSG_CONTACT_NOCHANGEMGMT,string.Empty,ConfigManager.Instance.AppName);
				}
				SmartUtil.SetFocus(this.Handle);
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		private void BtnServiceRequest_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!CheckServer())
					return;

				//Show the form for the serrvice request search conditions..				
				FormSearchServiceRequest oFrmSearchReq = new FormSearchServiceRequest();
				DialogResult dlgResult = oFrmSearchReq.ShowDialog();
				if(dlgResult == DialogResult.OK)
				{
					// The search expression is handed to the module before ProcessLinkedWith so
					// its service request query uses it.
					m_Module.SetSICondition = oFrmSearchReq.SIExpr ;
					bool findResult = ProcessLinkedWith((int)eModules.ServiceRequest);

					if (!_SIManager.IsResponseStatusOK)
					{
						ProgressBar.End();
						EzMessageBox.ShowMessage(Handle, _SIManager.GetLastErrorMessage(), string.Empty, ConfigManager.Instance.AppName);
						return;
					}

					if(!findResult)
					{
						ProgressBar.End();
						EzMessageBox.ShowMessage(Handle,ResourceHelper.MSG_CONTACT_NOSERVICEREQUEST,
							string.Empty,ConfigManager.Instance.AppName);
					}
					SmartUtil.SetFocus(this.Handle);
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		#endregion

		#region - Toolbar-2 Button Events -
		private void BtnAddFile_Click(object sender, System.EventArgs e)
		{
			try
			{
				OpenFileDialog ofdAttachFile = new OpenFileDialog();
				ofdAttachFile.Filter = "All Files (*.*)|*.*";
				ofdAttachFile.RestoreDirectory = true;
				ofdAttachFile.Title = ResourceHelper.TITLE_SELECT_FILES ;
				ofdAttachFile.Multiselect = true;

				if(ofdAttachFile.ShowDialog() == DialogResult.OK) 
				{
					DialogResult dr = DialogResult.None;
					foreach(string sFileName in ofdAttachFile.FileNames)
					{
						// The extension is lower-cased and its dot removed before checking the
						// blocked list, so "Report.EXE" is checked as "exe".
						FileInfo fi = new FileInfo(sFileName);
						string strExt = fi.Extension.ToLower();
						strExt = strExt.Replace(".",string.Empty);
						if(_SIManager.BlockedFilesExt.Contains(strExt))
						{
							// A single blocked file stops the whole add with an error; with
							// several files the notice is shown once, and blocked files are
							// skipped while the rest are added.
							if(ofdAttachFile.FileNames.Length == 1)
							{
								UIManager.ShowMessage(ResourceHelper.MSG_BLOCKEDFILE, MessageBoxButtons.OK, MessageBoxIcon.Error);							
								return;
							}
							else if(dr == DialogResult.None)
							{
								dr = UIManager.ShowMessage(ResourceHelper.MSG_BLOCKEDFILES, 
									MessageBoxButtons.OK, MessageBoxIcon.Information);
							}
							if(dr == DialogResult.OK)
                                continue;
							return;							
						}
						//Add file to postAttachment
						SmartObject record = PostFile.GetFileObject(fi);
						// Files already listed, matched by Id, are not added twice; the existing
						// row is scrolled into view and selected instead.
						int nIndex = IsExistInList(listView_ViewAttachments, record);
						if(nIndex < 0)
						{
							ListViewItem lvi = AddRecordToList(record, listView_ViewAttachments, m_SSAlreadyPosted, false);
							//Highlight the newly added file
							lvi.BackColor = SmartPostColor.RecordHighlight;
						}
						else
						{
							listView_ViewAttachments.Items[nIndex].EnsureVisible();
							listView_ViewAttachments.Items[nIndex].Selected = true;
							listView_ViewAttachments.Items[nIndex].Focused = true;
						}
					}
					//update subject line with the selected file names
					SmartObjectArray fileRecords = UIManager.GetAllRecords(listView_ViewAttachments);
					if(!SmartObjectArray.IsNullOrEmpty(fileRecords))
					{
						// The subject is rebuilt from every listed file name, for example "a.txt,
						// b.doc, " trimmed to "a.txt, b.doc".
						string strFilesSelected = string.Empty;
						for(int i=0; i<fileRecords.Count; i++)
						{
							SmartObject fileRecord = fileRecords.GetAt(i);
							if(fileRecord!=null)
							{
								string sFile = fileRecord.GetAttrValue(Attributes._FILENAME);
								if(!string.IsNullOrEmpty(sFile))
									strFilesSelected = strFilesSelected + sFile + ", ";
							}
						}
						if(!string.IsNullOrEmpty(strFilesSelected))
						{
							strFilesSelected = strFilesSelected.Trim(new Char[] {' ', ','});
							textBox_subject_desc.Text = strFilesSelected ;
						}
					}
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		private void BtnRemoveFile_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Removed from the last selected item backwards so the remaining selected indexes
				// stay valid.
				int nCount = listView_ViewAttachments.SelectedItems.Count;
				if(nCount == 0)
					return;
				// Go through listview and remove the selected index items
				// Do this way for all selected items.
				for(int i = (nCount - 1); i >= 0; i--)
				{
					ListViewItem sitems = listView_ViewAttachments.SelectedItems[i];
					if(sitems != null)
						UIManager.DeleteAt(listView_ViewAttachments, sitems.Index);
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}
		#endregion
		#region - Post/Cancel and Category/Activity Button Function-

		private void toolStripButton_Click(object sender, EventArgs e)
		{
			try
			{
              				
				// A SplitContainer cannot have both panels collapsed, so collapsing one panel
				// shows the other; the button text and image then name the view it will switch to
				// next.
				if (splitContainer.Panel2Collapsed) // case current is activity
				{
					groupBox_SubKeyword.Text = ResourceHelper.LBL_ACTIVITY_GRPBOX;
					toolStripButton.Text = ResourceHelper.LBL_POSTING;
					toolStripButton.ToolTipText = ResourceHelper.LBL_POSTING_TIP;
					toolStripButton.Image = (Image) System.Drawing.Image.FromHbitmap(SmartPostResource.view_posting_details.GetHbitmap());
					splitContainer.Panel1Collapsed = true;
				}
				else // curent is posting
				{
					groupBox_SubKeyword.Text = ResourceHelper.LBL_POSTING_GRPBOX;
					toolStripButton.Text = ResourceHelper.LBL_ACTIVITY;
					toolStripButton.ToolTipText = ResourceHelper.LBL_ACTIVITY_TIP;
					toolStripButton.Image = (Image) System.Drawing.Image.FromHbitmap(SmartPostResource.view_activity_details.GetHbitmap());
					splitContainer.Panel2Collapsed = true;
				}
                
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}
		#endregion

		#region - Form Events -
		private void FormContacts_LoadEvent(object sender, System.EventArgs e)
		{
			try
			{
				//Moved here so that loading Window will come up
				if(!CheckServer())
					return;
				if(!_SIManager.IsSOInfoLoaded)
					_SIManager.LoadSmartOfficeInfo();

				ConfigManager oConfigManager = ConfigManager.Instance;
				_FrmThumbnail.Owner = this;
				_FrmThumbnail.Initialize();
				m_SSInfoContacts = oConfigManager.GetFormInfo(SSInfoIds.Contacts);
				m_SSInfoSOContact = oConfigManager.GetFormInfo(SSInfoIds.SOContacts);
				m_SSInfoKeyRel_Indv = oConfigManager.GetFormInfo(SSInfoIds.KeyRelations_Indv);
				m_SSInfoKeyRel_Bus = oConfigManager.GetFormInfo(SSInfoIds.KeyRelations_Bus);
				m_SSAlreadyPosted = oConfigManager.GetFormInfo(SSInfoIds.AlreadyPosted);
				// The attachment column layout is loaded only when attachments were supplied;
				// otherwise m_SSViewAttachment stays null and InitMailAttachments returns before
				// using it.
				if(m_MailAttachment.Count > 0)
					m_SSViewAttachment = oConfigManager.GetFormInfo(SSInfoIds.MailAttachment);

				//show the OfficeName column in listview only in case of federated
				if(_SIManager.IsEnterpriseView)
					m_SSInfoSOContact.GetSIColumn("OfficeName").Visible = true;
				SetInitialPosition();
				ResizeForm();
				InitFormControl();
				UIManager.InitListView(listView_Contacts, ref m_SSInfoContacts);

				// Must run before InitMailContacts so the preset link is part of the record when
				// its row is created.
				ProcessCurrentContext();

				//populating posting form controls after creating columns
				InitMailContacts(listView_Contacts, m_SSInfoContacts);
				InitMailAttachments(listView_ViewAttachments, m_SSViewAttachment);
				// Register the events
				listView_Contacts.ItemChecked += new ItemCheckedEventHandler(this.lvContacts_ItemChecked);
				listView_Contacts.SelectedIndexChanged += new EventHandler(this.lvContacts_SelectedIndexChanged); 
				listView_ViewAttachments.ColumnWidthChanged +=new ColumnWidthChangedEventHandler(this.listView_ViewAttachments_ColumnWidthChanged);
				listView_ViewAttachments.MouseLeave +=new EventHandler(this.listView_ViewAttachments_MouseLeave);
				listView_ViewAttachments.MouseMove +=new MouseEventHandler(this.listView_ViewAttachments_MouseMove);
				listView_ViewAttachments.MouseClick +=new MouseEventHandler(this.listView_ViewAttachments_MouseClick);

				InitToolbarsAndButtons();
				UpdateToolbarBtnsState(true);
				UpdateToolbarBtnsState(false);
				
				// Make sure the buttons are in proper state
				UpdateCheckAllBtn();
				SmartUtil.SetFocus(this.Handle);

				// Selects the first row so the toolbar buttons reflect a selection from the start.
				if(!m_Flags.HideContactUI && m_TotalRecords.Count > 0)
				{
					listView_Contacts.Items[0].Selected = true;
					listView_Contacts.Select();
				}

				// Federation - If RC programs are launched from SmartPost, and the RC form 
				// takes a long time to show, the taskbar item for SmartPost should flash so that
				// the user can identify if SmartPost launched only the RC form or more than one program.
				this.oFlashWindow = new FlashWindow(this.Handle);
				this.oFlashWindow.StartWatching();
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
			finally
			{
				// The progress indicator is always ended, including when Load returns early or
				// throws.
				ProgressBar.End();
			}
		}
		private void listView_ViewAttachments_MouseLeave(object sender, System.EventArgs e)
		{
			try
			{
				// Leaving the list always hides the preview and restores the cursor.
				this.Cursor = Cursors.Default;
				_FrmThumbnail.Hide();
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		private void listView_ViewAttachments_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
		{
			// Zeroing both bounds makes the next mouse move recompute the attachment column range
			// from the new widths.
			_AttachColumn_start = 0;
			_AttachColumn_end = 0;
		}
		private void listView_ViewAttachments_MouseMove(object sender, MouseEventArgs e)
		{
			try
			{
				// The range is the sum of the widths of the columns before the attachment column;
				// for example widths 100 and 80 with an attachment column of 40 give start 180 and
				// end 220.
				if(_AttachColumn_start == 0 && _AttachColumn_end == 0)
				{
					ListView oListView = (ListView)sender;

					//calculate the starting bits for the Attachments column
					for(int index=0; index < Globals.Attachment_Image_LVColumnIndex; index++)
					{
						_AttachColumn_start+= oListView.Columns[index].Width;
					}
					_AttachColumn_end = _AttachColumn_start + oListView.Columns[Globals.Attachment_Image_LVColumnIndex].Width;
				}

				// this is only for posting from another application and
				// attachments were included in the "attachment" variable.
				string strMatched = string.Empty;
				// Only a hover strictly inside that range over a row with an attachment path shows
				// the hand cursor and the preview.
				if(e.X > _AttachColumn_start && e.X < _AttachColumn_end)
				{
					ListView oListView = (ListView)sender;
					ListViewItem item = oListView.GetItemAt(e.X, e.Y);
					if(item != null)
					{
						SmartObject oObject = (SmartObject)item.Tag;
						if(oObject !=null)
						{
							strMatched = oObject.GetAttrValue(MailProp.AttachementPath); 
						}
					}
				}
				if(string.IsNullOrEmpty(strMatched))
				{
					this.Cursor = Cursors.Default;
					_FrmThumbnail.Hide();
				}
				else
				{
					this.Cursor = Cursors.Hand;
					_FrmThumbnail.Show(strMatched);
				}

			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
				this.Cursor = Cursors.Default;
			}
		}
		private void listView_ViewAttachments_MouseClick(object sender, MouseEventArgs e)
		{
			try
			{
				// Opening a file depends on the hand cursor set by the mouse move handler, so only
				// a left click over the attachment column opens it.
				if(e.Button == MouseButtons.Left && this.Cursor == Cursors.Hand)
				{
					ListView oListView = (ListView)sender;
					ListViewItem item = oListView.GetItemAt(e.X, e.Y);
					if(item != null)
					{
						SmartObject oObject = (SmartObject)item.Tag;
						if(oObject != null)
						{
							string strFilepath = oObject.GetAttrValue(MailProp.AttachementPath); 
							SmartUtil.OpenFile(strFilepath);
						}
					}
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		// Event Handler function for listview
		private void lvContacts_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Re-evaluates which toolbar buttons apply to the newly selected row.
			UpdateToolbarBtnsState(true);
		}

		private void lvContacts_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			try
			{
				// A row with a null Tag is an unmatched address and is unchecked at once;
				// otherwise the record's IsSelected follows the check box.
				SmartObject selectedContact = (SmartObject)listView_Contacts.Items[e.Item.Index].Tag;
				bool bContactNotEmtpy = (selectedContact != null);
				
				if (!bContactNotEmtpy)
					listView_Contacts.Items[e.Item.Index].Checked = (bContactNotEmtpy);
				if(selectedContact != null)
					selectedContact.IsSelected = e.Item.Checked;
				UpdateCheckAllBtn();
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		private void lvViewAttachments_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			// While "do not post" is ticked, any check is undone; otherwise the check state is
			// mirrored into the attachment's status, "1" to post and "0" not to, and rows without
			// a Tag are forced unchecked.
			try
			{
				// This is only for posting from another application and
				// user can uncheck attachments to make them non-postable.

				if(!checkBox_Attachements.Checked)
				{
					SmartObject selectedFile = (SmartObject)listView_ViewAttachments.Items[e.Item.Index].Tag;
					if (selectedFile != null)
					{
						bool isChecked = listView_ViewAttachments.Items[e.Item.Index].Checked;
						if(!isChecked)
						{
							selectedFile.SetAttrValue(MailProp.AttachementStatus, "0");
							listView_ViewAttachments.Items[e.Item.Index].Checked = isChecked;
						}
						else selectedFile.SetAttrValue(MailProp.AttachementStatus, "1");
					}
					else
						listView_ViewAttachments.Items[e.Item.Index].Checked = false;


				}
				else
					listView_ViewAttachments.Items[e.Item.Index].Checked = false;
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		private void lvViewAttachments_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// Column header clicks are handed to ListViewHelper.
			ListViewHelper.ListViewHeaderClick((ListView)sender, e);
		}

		private void listView_Contacts_MouseClick(object sender, MouseEventArgs e)
		{
			try
			{
				// A right click does not move the selection by itself, so the focused row is
				// selected first.
				ListView oListView = (ListView)sender;
				// if right click, the focus was not getting set
				oListView.FocusedItem.Selected=true;

				// Create the context menu to be added to the search contacts based on these following conditions
				if(oListView.SelectedItems[0].Tag == null)
				{
					//Contact creation can be disabled from SmartPad
					if (!_SIManager.DisableContactCreation)
					{
						if(e.Button == MouseButtons.Right) // Right click of the mouse
						{
							//Create Search Contacts Context Menu
                            ContextMenuStrip oContextMenuStrip = new ContextMenuStrip();
							oContextMenuStrip.Items.Add(ResourceHelper.CONTEXT_MENU_TXT_SEARCH_CONTACT);
							oContextMenuStrip.Items[0].Click += new System.EventHandler(ContextMenuItem_Search_Clicked);
							oContextMenuStrip.Items.Add(ResourceHelper.CONTEXT_MENU_TXT_CREATE_CONTACT);
							oContextMenuStrip.Items[1].Click += new System.EventHandler(ContextMenuItem_Create_Clicked);
							oContextMenuStrip.Show(listView_Contacts, e.X + MARGIN_OFFSET, e.Y + MARGIN_OFFSET);
						}
					}
				}
				else
				{
					if(e.Button == MouseButtons.Right) // Right click of the mouse
					{
						//Create Delete and RemoveLink Context Menu
						ContextMenuStrip oContextMenuStrip = new ContextMenuStrip();
						Image oImage = (Image) System.Drawing.Image.FromHbitmap(SmartPostResource.delete.GetHbitmap());
						oContextMenuStrip.Items.Add(ResourceHelper.CONTEXT_MENU_TXT_DELETE, oImage);
						oContextMenuStrip.Items[0].ImageTransparentColor = SmartPostColor.Transparent;
						oContextMenuStrip.Items[0].Click += new System.EventHandler(ContextMenuItem_Delete_Clicked);
						oContextMenuStrip.Items.Add(ResourceHelper.CONTEXT_MENU_TXT_REMOVE_LINK);
						oContextMenuStrip.Items[1].Click += new System.EventHandler(ContextMenuItem_RemoveLink_Clicked);
						oContextMenuStrip.Show(listView_Contacts, e.X + MARGIN_OFFSET, e.Y + MARGIN_OFFSET);
					}
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		private void listView_Contacts_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			// Selecting an unmatched address remembers its row index and turns on single
			// selection, so the next search or creation updates that row; any other selection
			// clears both.
			if(e.IsSelected && e.Item.Tag == null)
			{	//if item selected is email corresponding to SmartObject and do nto exist in SO
				//Store the selected index so the modified content of the email can be updated on the SO
				int nSelectIndex;
				nSelectIndex = e.Item.Index;
				m_NewContactInfo.SetAttrValue("Index", string.Format("{0}", nSelectIndex));
				m_bSingleCheck = true;
			}
			else
			{	//if item selected is Not email of the contact 
				m_NewContactInfo.SetAttrValue("Index", "");
				m_bSingleCheck = false;
			}
		}

		private void ContextMenuItem_Delete_Clicked(object sender, System.EventArgs e)
		{
			try
			{
				// The list is found through the menu's source control; the primary contact choices
				// are rebuilt afterwards for mail posting.
				DeleteFromList((ListView) ((ContextMenuStrip) ((ToolStripMenuItem) sender).Owner).SourceControl);
				if(ConfigManager.Instance.MailPosting) // Otherwise this is dummy
					PopulatePrimaryContactList();
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		private void FormContacts_SizeChangedEvent(object sender, EventArgs e)
		{
			try
			{
				// Layout is skipped while minimized.
				if(((Form)sender).WindowState != FormWindowState.Minimized)
					ResizeForm();
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		private void listView_Contacts_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			ListViewHelper.ListViewHeaderClick((ListView)sender, e);
		}


		/// <summary>
		/// ToggleS toggle button status
		/// </summary>
		private void checkBox_confirm_CheckedChanged(object sender, System.EventArgs e)
		{
			// Each change flips whether the view toggle button is enabled; ticking the box also
			// switches the view.
			toolStripButton.Enabled = !toolStripButton.Enabled;
			if(checkBox_confirm.Checked)
				toolStripButton_Click(sender,e);
		}
		#endregion 

		#region - Bottom PNC 1 Controls Event -
		private void listView_Contacts_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			// Rebuilt on each check change so the primary contact choices follow the checked
			// contacts.
			PopulatePrimaryContactList();
		}
		#endregion
		#region - PNC2 Control Events -
		private void ContextMenuItem_RemoveLink_Clicked(object sender, System.EventArgs e)
		{
			RemoveLinkFromList(((ListView) ((ContextMenuStrip) ((ToolStripMenuItem) sender).Owner).SourceControl));
		}

		private void comboBox_Type_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Skipped until PopulateActivityTypeList has stored the type map; a choice of the
				// blank entry is reverted to the last real type index.
				if (m_ActivityInfo.ActivityTypeMap!=null) 
				{
					if (comboBox_Type.SelectedIndex == 0)
						comboBox_Type.SelectedIndex = m_ActivityInfo.LastSelectedTypeIndex;
					// The chosen type becomes the profile default so SetReminderValue picks the
					// matching alarm, and the subtypes are reloaded for that type.
					m_UserProfile.TimeActDefType = 
						(m_ActivityInfo.ActivityTypeMap[comboBox_Type.Text]).ToString();
					SetReminderValue();
					PopulateActivitySubTypeList(comboBox_Type.SelectedIndex);
					m_ActivityInfo.LastSelectedTypeIndex = comboBox_Type.SelectedIndex;
				} 
			}
				// Handle any exceptions that may have occurred
			catch(Exception ex) 
			{
				SmartUtil.LogException(ex);
			}	
		}


		private void checkBox_Attachements_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				// This is only for posting from another application
				// as mail posting doesn't have the scenario where it shows
				// all the attachments. For mail posting, this is not visible
				if(checkBox_Attachements.Checked)
				{
					// Ticking clears the post flag and greys and unchecks every attachment;
					// unticking restores the flag and rechecks every row that has a Tag.
					m_Flags.PostAttachements = false;

					int attCount = listView_ViewAttachments.Items.Count;
					for(int i = 0; i < attCount; i++)
					{
						listView_ViewAttachments.Items[i].ForeColor = SmartPostColor.SystemGrayText ;
						listView_ViewAttachments.Items[i].Checked = false;
                    }
				}
				else
				{	// Toggle all of the Attachements to the orginal state
					m_Flags.PostAttachements = true;

					int attCount = listView_ViewAttachments.Items.Count;
					for(int i = 0; i < attCount; i++)
					{
						SmartObject attach = (SmartObject)listView_ViewAttachments.Items[i].Tag;
						if(attach != null)
						{
							listView_ViewAttachments.Items[i].ForeColor = SmartPostColor.SystemWindowText;
							listView_ViewAttachments.Items[i].Checked = true;
                        }
						else
						{
							listView_ViewAttachments.Items[i].Checked = false;
						}
					}
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		private void checkBox_Untimed_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				// An untimed activity hides the time fields, reminder and status.
				bool chBoxStatus = !checkBox_Untimed.Checked;
				ezDateTimePicker_start.ShowTimeField(chBoxStatus);
				ezDateTimePicker_end.ShowTimeField(chBoxStatus);

				label_reminder.Visible = chBoxStatus;
				comboBox_reminder.Visible = chBoxStatus;
				label_status.Visible = chBoxStatus;
				comboBox_status.Visible = chBoxStatus;

			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		private void comboBox_DropDown(object sender, System.EventArgs e)
		{
			try
			{
				ComboBox cbxCurrentCmbBox = (ComboBox)sender;
				// Widens the drop-down list to fit its longest entry.
				Tortaza.SmartOffice.Client.SmartOfficeClientLib.Windows.Display.AdjustcomboBoxWidth(ref cbxCurrentCmbBox);
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}
		#endregion
		#region - Init Form Items -
		private void InitMailContacts(ListView oListView, SSInfo oSSInfo)
		{
			// Builds one row per supplied record; a record whose header source fails the opt check
			// is skipped entirely.
			try
			{
				// if and object list is empty
				if(m_TotalRecords==null || m_TotalRecords.Count <= 0)
					return;
				int nCount = m_TotalRecords.Count;
				for(int i = 0; i < nCount; i++)
				{
					SmartObject oSelectedContact = m_TotalRecords.GetAt(i);
					string strId = oSelectedContact.Id;
					// An empty Id marks an address with no matching contact; its name is replaced
					// with the not-found label.
					if(strId.Length == 0)
						oSelectedContact.SetAttrValue(XMLTags.FullName, ResourceHelper.LBL_CONTACT_NOTFOUND_TEXT);
					string strEmail = oSelectedContact.GetAttrValue(XMLTags.Address);
					string emailSource = string.Empty;

					//Uses the array of SO Mail Info when there are multiple mails
					int nSOMailInfoCount = m_SOMultipleMailInfo.Count;
					// With several mails, the first mail whose headers contain the address decides
					// the source; if none matches, the last mail checked is used for the opt check
					// and the fallback label is the source.
					if(nSOMailInfoCount > 1)
					{
						SmartObject oSOMultipleMailInfo = null;
						//Gets the email
						for(int j = 0; j < nSOMailInfoCount; j++)
						{
							oSOMultipleMailInfo = m_SOMultipleMailInfo.GetAt(j);
							emailSource = GetEmailSource(strEmail, oSOMultipleMailInfo);
							if(!string.IsNullOrEmpty(emailSource))
							{
								break;
							}
						}
						if(string.IsNullOrEmpty(emailSource))
							emailSource = ResourceHelper.LBL_CONTACT_SMARTOFFICE_TEXT;
						//Checks whether opted or not
						if(!GetOptedOption(oSOMultipleMailInfo, emailSource))
							continue;
					}
					else
					{
						//Gets the email
						emailSource = GetEmailSource(strEmail, m_SOMailInfo);
						if(string.IsNullOrEmpty(emailSource))
							emailSource = ResourceHelper.LBL_CONTACT_SMARTOFFICE_TEXT;
						//Checks whether opted or not
						if(!GetOptedOption(m_SOMailInfo, emailSource))
							continue;
					}

					oSelectedContact.SetAttrValue(Attributes._SOURCE, emailSource);

					// With the history option on, matched contacts that were not posted before
					// start checked; newly created contacts with empty Ids are never pre-checked.
					if((m_UIOption & (int)eContactFormUIOption.SaveHistory) == (int)eContactFormUIOption.SaveHistory)
					{	//If this option is on then check whether records has already been posted or not
						//Do not init CheckBox to true for newly created Contact.
						if(strId.Length > 0)
						{
							if(!IsAlreadyPostedContact(oSelectedContact))
								oSelectedContact.IsSelected = true;
						}
					}

					ListViewItem lvItem = UIManager.AddToList(oSelectedContact, oListView, oSSInfo, false);
					if(lvItem != null)
					{
						// Unmatched rows are greyed, keep a null Tag and are counted in
						// MailContactCount; only the first record's row, at i == 0, is selected.
						if(string.IsNullOrEmpty(strId))
						{
							lvItem.ForeColor = SmartPostColor.SystemGrayText;
							lvItem.Selected = (i == 0);
							MailContactCount++;
						}
						else lvItem.Tag = oSelectedContact;
					}
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		private void InitMailAttachments(ListView oListView, SSInfo oSSInfo)
		{
			try
			{
				// Returns early without attachments, which also leaves the attachment list without
				// columns.
				if(m_MailAttachment==null || m_MailAttachment.Count <= 0)
					return;

				UIManager.InitListView(oListView, ref oSSInfo);
				int nCount = m_MailAttachment.Count;
				for(int i = 0; i < nCount; i++)
				{
					SmartObject oAttachmentObject = m_MailAttachment.GetAt(i);
					string strPath = oAttachmentObject.GetAttrValue(MailProp.AttachementPath);
					// The extension is the text after the last dot, lower-cased, so
					// "C:\a\report.PDF" gives "pdf"; a path with no dot yields the whole path.
					string strExt  = strPath.Substring(strPath.LastIndexOf(".") + 1).ToLower();
					ListViewItem lvItem = UIManager.AddToList(oAttachmentObject, oListView, oSSInfo, false);
					
					string strStatus = oAttachmentObject.GetAttrValue(MailProp.AttachementStatus);
					bool bStatus;
					if(strStatus.CompareTo("1")==0)
						bStatus = true;
					else
						bStatus = false;

					// A blocked extension overrides the stored status and writes "0" back so the
					// attachment is not posted.
					if(SIManager.Instance.BlockedFilesExt.Contains(strExt))
					{
						bStatus = false;
						oAttachmentObject.SetAttrValue(MailProp.AttachementStatus, "0");
					}
					if(!bStatus)	
					{
						// Attachments not to be posted are greyed and keep a null Tag, which the
						// check handler treats as not checkable.
						lvItem.ForeColor = SmartPostColor.SystemGrayText;
						continue;
					}
					// The Tag is set before the check box, because checking raises the ItemChecked
					// handler, which reads the Tag to record the status.
					lvItem.Tag = oAttachmentObject;
					lvItem.Checked = true;    
				}
				// Call this function at the end to initialise the icon for all the file types
				// present in the attachment
				UpdateAttachmentIcon(oListView);
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		private void UpdateAttachmentIcon(ListView oListView)
		{
			try
			{
				// First pass collects one icon per distinct extension; the map gives each
				// extension its image index, and extensions with no system icon use the unknown
				// bitmap.
				Hashtable itemMap = new Hashtable();
				ImageList imgList = new ImageList();
				// First pass to get the icons and store it in the list 
				foreach(ListViewItem item in oListView.Items)
				{
					SmartObject oObject = (SmartObject) item.Tag;
					if (oObject == null)
						continue;
					string path = oObject.GetAttrValue(MailProp.AttachementPath);
					FileInfo fi = new FileInfo(path);
					
					Image img = SmartUtil.GetIconForFileType(this.Handle.ToInt32(), fi.Extension);
					if(img == null) // Not icon found then use the default one
					{
						Bitmap bm = SmartPostResource.unknown_bmp;
						bm.MakeTransparent(SmartPostColor.Transparent);
						img = bm;
					}
					// Keys are compared as written, so ".PDF" and ".pdf" get separate images.
					if(!itemMap.ContainsKey(fi.Extension))
					{
						itemMap.Add(fi.Extension, imgList.Images.Count);
						imgList.Images.Add(img);
					}
				}
				oListView.SmallImageList = imgList;
				// Second pass to set the initialate the proper item to tried icon
				for(int i=0; i<oListView.Items.Count; i++)
				{
					SmartObject oObject = (SmartObject) oListView.Items[i].Tag;
					if (oObject == null)
						continue;

					string path = oObject.GetAttrValue(MailProp.AttachementPath);
					FileInfo fi = new FileInfo(path);
					// Second pass sets the icon cell of each tagged row and registers its path
					// with the preview window; rows without a Tag get neither.
					int nImageIndex = (int) itemMap[fi.Extension];

					//Set the file icon in the attachment image column
					ListViewHelper.SetCellImage(oListView, i, Globals.Attachment_Image_LVColumnIndex, nImageIndex);
					_FrmThumbnail.Add(path);
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Finds the email source.
		/// </summary>
		/// <param name="EmailAddress">EmailAddress to find.</param>
		/// <param name="oMailInfo">Email to search in.</param>
		/// <returns>None.</returns>
		private string GetEmailSource(string EmailAddress, SmartObject oMailInfo)
		{
			string source = string.Empty;
			try
			{
				// An empty address is reported as coming from the fallback label rather than from
				// a header.
				if(string.IsNullOrEmpty(EmailAddress))
					return ResourceHelper.LBL_CONTACT_SMARTOFFICE_TEXT;
				string From = oMailInfo.GetAttrValue(MailProp.From);
				string To = oMailInfo.GetAttrValue(MailProp.To);
				string CC = oMailInfo.GetAttrValue(MailProp.CC);
				string BCC = oMailInfo.GetAttrValue(MailProp.BCC);

				// Fields are tested in the order From, To, CC, BCC and the first one containing
				// the address as a substring wins; no match returns an empty string.
				if(From.IndexOf(EmailAddress) != -1)
					source = ResourceHelper.SOURCE_FROM;
				else if(To.IndexOf(EmailAddress) != -1)
					source = ResourceHelper.SOURCE_TO;
				else if(CC.IndexOf(EmailAddress) != -1)
					source = ResourceHelper.SOURCE_CC;
				else if(BCC.IndexOf(EmailAddress) != -1)
					source = ResourceHelper.SOURCE_BCC;
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}

			return source;
		}

		/// <summary>
		/// Adds the records to the list
		/// </summary>
		/// <param name="oSOKeyRelations"></param>
		private void InitKeyRel(SmartObject oSOKeyRelations)
		{
			try
			{
				// Only top-level relation objects are listed; each row shows a copy of the fields
				// marked with the key relation source, while its Tag holds the original object.
				if(oSOKeyRelations == null)	
					return;
				//Interpret the XML and init the selected one into the form
				int nCount = oSOKeyRelations.ObjectCount;
				for(int i = 0; i < nCount; i++)
				{
					SmartObject oTopObject = oSOKeyRelations.GetObjectAt(i);
					if(!oTopObject.Name.Equals(KeyRelSearch.TopObject))
						continue;
					SmartObject oData = new SmartObject();
					oTopObject.GetAllFields(oData);
					oData.Name = oTopObject.Name;
					oData.IsSelected = oTopObject.IsSelected;
					oData.Id = oTopObject.Id;
					oData.SetAttrValue(Attributes._SOURCE, XMLTags.KeyRelation);
					ListViewItem lvItem = UIManager.AddToList(oData, listView_Contacts, 
						m_SSInfoContacts, false);
					lvItem.Tag = oTopObject;
				}
			}			
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}		
		}

		/// <summary>
		/// Initializes contacts records with already selected contacts.
		/// </summary>
		/// <param name="oSelectedContacts">The selected contacts or associated record.</param>
		/// <param name="oListView">The listview to populate</param>
		/// <param name="oSSInfo">Search info</param>
		private void InitContacts(SmartObjectArray oSelectedContacts, ListView oListView, SSInfo oSSInfo)
		{
			// Adds without the highlight color.
			InitContacts(oSelectedContacts, oListView, oSSInfo, false);
		}

		/// <summary>
		/// Initializes contacts records with already selected contacts.
		/// </summary>
		/// <param name="oSelectedContacts">The selected contacts or associated record.</param>
		/// <param name="oListView">The listview to populate</param>
		/// <param name="oSSInfo">Search info</param>
		/// <param name="withcolor">If true, will color the items with yellow background</param>
		private void InitContacts(SmartObjectArray oSelectedContacts, ListView oListView, SSInfo oSSInfo, bool withcolor)
		{
			try
			{
				// Each record is marked selected and its source set to the fallback label before
				// its row is added.
				if(SmartObjectArray.IsNullOrEmpty(oSelectedContacts))
					return;

				int nCount = oSelectedContacts.Count;
				for(int i = 0; i < nCount; i++)
				{
					SmartObject oContactRecord = oSelectedContacts.GetAt(i);
					oContactRecord.IsSelected = true;
					// In the enterprise view the office name is put in front of the name, as in
					// "OfficeName : FullName", by rewriting the record's FULLNAME.
					if(_SIManager.IsEnterpriseView) //to show office name in email column for federated
					{
						string strLabel = oContactRecord.GetAttrValue(Attributes.FULLNAME);
						string strOfcName = oContactRecord.GetAttrValue(Attributes.OFFICENAME);
						if(!string.IsNullOrEmpty(strOfcName))
							strLabel = strOfcName + " : " + strLabel;
						oContactRecord.SetAttrValue(Attributes.FULLNAME, strLabel);
					}
					oContactRecord.SetAttrValue(Attributes._SOURCE, ResourceHelper.LBL_CONTACT_SMARTOFFICE_TEXT);
					ListViewItem selectedItem = AddRecordToList(oContactRecord, oListView, oSSInfo, false);
					// Selects the first added row only when nothing is selected yet, so an
					// existing selection is kept.
					if(selectedItem!=null && oListView.SelectedItems.Count == 0)
						selectedItem.Selected = oContactRecord.IsSelected;
					if(withcolor && selectedItem!=null)
						selectedItem.BackColor = SmartPostColor.RecordHighlight;
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Adds a record to the listview
		/// </summary>
		/// <param name="oContactRecord"></param>
		/// <param name="oListView"></param>
		/// <param name="oSSInfo"></param>
		/// <param name="bAllowDuplicate"></param>
		/// <returns></returns>
		private ListViewItem AddRecordToList(SmartObject oContactRecord, ListView oListView, SSInfo oSSInfo, 
			bool bAllowDuplicate)
		{
			// Duplicate handling is left to UIManager.AddToList through bAllowDuplicate.
			ListViewItem lvItem = UIManager.AddToList(oContactRecord, oListView, oSSInfo, bAllowDuplicate);
			return lvItem;
		}

		/// <summary>
		/// Updates SOListView.
		/// </summary>
		/// <param name="oSmartObject">Updated objects.</param>
		/// <param name="oListView">listview to update.</param>
		/// <param name="oSSInfo">List search info.</param>
		/// <returns>None.</returns>
		private void UpdateList(SmartObject oSmartObject, ListView oListView, SSInfo oSSInfo)
		{
			try
			{
				// UIManager.UpdateList receives a new SmartObject filled by GetFields and carrying
				// the same Id, rather than the caller's object.
				SmartObject oObject = new SmartObject();
				oSmartObject.GetFields(oObject);
				oObject.Id = oSmartObject.Id;
				UIManager.UpdateList(oObject, oListView, oSSInfo);
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}
		#endregion
		#region - Select Await/Event/Search Response Form -

		private SmartObjectArray SearchSOContact(ref int nSearchType)
		{
			// Returns an empty array when the dialog is cancelled; the names and search type are
			// stored in m_NewContactInfo for a later contact creation.
			SmartObjectArray matchContacts = new SmartObjectArray();
			try
			{
				FormSearchContacts SearchContactForm = new FormSearchContacts();
				DialogResult rslt = SearchContactForm.ShowDialog();
				if(rslt == DialogResult.OK)
				{
					string contactExpr = SearchContactForm.SIExpr ;
					string companyExpr = SearchContactForm.SIExpr_Business;
					m_NewContactInfo.SetAttrValue("LastName", SearchContactForm.LastName);
					m_NewContactInfo.SetAttrValue("FirstName", SearchContactForm.FirstName);
					int nType = (int) SearchContactForm.ContactSearchType;
					m_NewContactInfo.SetAttrValue("SearchType", String.Format("{0}", nType));
					matchContacts = GoForContactSearch(contactExpr,companyExpr, SearchContactForm);
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
			return matchContacts;
		}
		/// <summary>
		/// Shows the SOContactsForm
		/// </summary>
		/// <param name="oContactArray">The object containing contact array info.</param>
		/// <param name="SSInfo">The searchinfo for the listview</param>
		/// <returns>SmartObjectArray containing the selected contacts.</returns>
		private SmartObjectArray ShowSOContacts(SmartObjectArray oContactArray, SSInfo SSInfo)
		{
			SmartObjectArray selectedContacts = null;
			try
			{
				// Returns null for empty input, a missing layout or a cancelled dialog, and on OK
				// the dialog's selection, which may be empty.
				if(SmartObjectArray.IsNullOrEmpty(oContactArray) || SSInfo==null)
					return selectedContacts;

				// Only the grouped contact layouts get their result arrays formatted and are shown
				// in groups.
				if(SSInfo.Id.Equals(SSInfoIds.SOContacts) ||
					SSInfo.Id.Equals(SSInfoIds.LinkContacts))
				{
					SmartObject oRecord = oContactArray.GetAt(0);
					for (int i = 0; i < oRecord.ArrayCount; i++)
					{
						SmartObjectArray oArray = oRecord.GetArrayAt(i);
						if(oArray == null)
							continue;
						FormatSICols(ref oArray);
					}
				}
				FormSOContacts SOContactForm = new FormSOContacts(oContactArray, SSInfo);
				// Single selection follows m_bSingleCheck, set when an unmatched address row is
				// selected.
				SOContactForm.SingleSelect = m_bSingleCheck;

				if(SSInfo.Id.Equals(SSInfoIds.SOContacts) ||
					SSInfo.Id.Equals(SSInfoIds.LinkContacts))
					SOContactForm.ShowGroups = true;
				SmartUtil.SetFocus(SOContactForm.Handle);
				if(SOContactForm.ShowDialog(new WindowWrapper(this.Handle)) == DialogResult.OK)
				{
					selectedContacts = SOContactForm.SelectedContacts;
					// The unchecked records are kept only when the user confirms.
					m_UnSelectedContacts = SOContactForm.UnSelectedContacts;
				}
				else
					selectedContacts = null;
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
			return selectedContacts;
		}
		
		private SmartObjectArray ShowSORecords(SmartObjectArray oRecords, SSInfo SSInfo, string displayText)
		{
			SmartObjectArray selectedRecords = null;
			try 
			{
				if(SmartObjectArray.IsNullOrEmpty(oRecords) || SSInfo==null)
					return selectedRecords;
				// The progress indicator is ended before the modal dialog opens.
				ProgressBar.End();

				FormSORecords SOSearchResponseForm = new FormSORecords(oRecords, SSInfo);
				SOSearchResponseForm.DisplayText = displayText;
				if(SSInfo.Id.Equals(SSInfoIds.PolicyPCMNotesUsingPNo) ||
					SSInfo.Id.Equals(SSInfoIds.PolicyPCMNotesUsingContact) ||
					SSInfo.Id.Equals(SSInfoIds.Policy_PCM_Using_PNO) ||
					SSInfo.Id.Equals(SSInfoIds.Policy_PCM_Using_ContactName))
					SOSearchResponseForm.ShowGroups = true;
				SmartUtil.SetFocus(SOSearchResponseForm.Handle);
				if(SOSearchResponseForm.ShowDialog(new WindowWrapper(this.Handle)) == DialogResult.OK)
				{
					selectedRecords = SOSearchResponseForm.SelectedRecords;
					m_UnSelectedContacts = SOSearchResponseForm.UnSelectedRecords;
				}					
				else
					selectedRecords = null;
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
			return selectedRecords;
		}
		#endregion
		#region - Function Related To Internal Changes to Form -
		/// <summary>
		/// InitializeControl button should be same as form name
		/// </summary>
		private void InitFormControl()
		{
			try
			{
				Icon = SmartPostResource.ezlogo ;

				// The subject is decoded from Base64 and its context code removed before it goes
				// in the title, which reads as the app name, user and office, then the subject.
				string mailSubject = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Converter.Base64ToString(m_SOMailInfo.GetAttrValue(MailProp.Subject));
				mailSubject = Util.SmartUtil.RemoveContextCode(mailSubject);
				string titlebarText = string.Format("{0} - {1} ({2})",
					ConfigManager.Instance.AppName, _SIManager.SOUserName, _SIManager.SOOfficeName);
				if(!string.IsNullOrEmpty(mailSubject))
					this.Text = titlebarText + ": " + mailSubject;
				else
					this.Text = titlebarText;

				// A workaround for a search result that is too wide.
				this.MinimumSize = new Size(UIConstants.MIN_WIDTH, UIConstants.MIN_HEIGHT);
				// The margin is the form width minus the list width plus 21 px; the form grows to
				// the list's column width plus that margin only if the total is narrower than the
				// primary screen.
				int nMargin = this.Bounds.Width - listView_Contacts.Bounds.Width + MARGIN_OFFSET* 7;
				int n = m_SSInfoContacts.GetSSWidth() + nMargin;
				if (n < Screen.PrimaryScreen.Bounds.Width)
				{
					this.Width = n;
					SmartUtil.CenterScreen(this);
				}

				// Controls
				groupBox_SubKeyword.Text = ResourceHelper.LBL_TEXT_POSTINGDETAILS ;
				groupBox_SelectedContact.Text = ResourceHelper.LBL_TEXT_SELECTED_CONTACTS ;
				btnCancel.Text = ResourceHelper.BTN_CANCEL_TEXT ;
				btnPost.Text = ResourceHelper.BTN_POST_TEXT ;
				btnPreviouslyPostedTo.Text = ResourceHelper.BTN_PREVIOUSLYPOSTEDTO_TEXT ;
				groupBox_SubKeyword.Text = ResourceHelper.LBL_POSTING_GRPBOX ;
				label_primarycontact.Text = ResourceHelper.LBL_PRIMARY_CONTACT ;
				label_type.Text = ResourceHelper.LBL_ACTIVITY_TYPE ;
				label_subtype.Text = ResourceHelper.LBL_ACTIVITY_SUBTYPE ;
				label_reminder.Text = ResourceHelper.LBL_ACTIVITY_REMINDER ;
				label_status.Text = ResourceHelper.LBL_ACTIVITY_STATUS ;
				label_startTime.Text = ResourceHelper.LBL_ACTIVITY_STARTTIME ;
				label_endTime.Text = ResourceHelper.LBL_ACTIVITY_ENDTIME ;
				checkBox_confirm.Text = ResourceHelper.LBL_CONFIRMATION_GRPBOX ;
				checkBox_Advice.Text = ResourceHelper.LBL_ADVICE;
				linkLabel_Advice.Text = ResourceHelper.LBL_RECORDTAGS;
				checkBox_Untimed.Text = ResourceHelper.CheckBox_Untimed ;
				checkBox_sharedoc.Text = ResourceHelper.CheckBox_ShareDoc;
				BtnPCM.Text = ResourceHelper.BtnPCM_TEXT ;
				BtnPCM.ToolTipText = ResourceHelper.BTN_PCM_TOOLTIP ;
				BtnPolicy.Text = ResourceHelper.BtnPolicy_TEXT ;
				BtnPolicy.ToolTipText = ResourceHelper.BTN_POLICY_TOOLTIP ;
				BtnAcctMaster.Text = ResourceHelper.BtnAcctMaster_TEXT ;
				BtnAcctMaster.ToolTipText = ResourceHelper.BTN_ACCTMASTER_TOOLTIP ;
				BtnInvestment.Text = ResourceHelper.BtnInvestment_TEXT ;
				BtnInvestment.ToolTipText = ResourceHelper.BTN_INVESTMENT_TOOLTIP ;
				BtnOpportunity.Text = ResourceHelper.BtnOpportunity_TEXT ;
				BtnOpportunity.ToolTipText = ResourceHelper.BTN_OPPORTUNITY_TOOLTIP ;
				BtnChangeMgmt.Text = ResourceHelper.BtnChangeMgmt_TEXT ;
				BtnChangeMgmt.ToolTipText = ResourceHelper.BTN_CHANGEMGMT_TOOLTIP ;
				BtnActivity.Text = ResourceHelper.BtnActivity_TEXT ;
				BtnActivity.ToolTipText = ResourceHelper.BTN_ACTIVITY_TOOLTIP ;
				BtnSearch.Text = ResourceHelper.BtnSearch_TEXT ;
				BtnSearch.ToolTipText = ResourceHelper.BTN_SEARCH_TOOLTIP ;
				BtnKeyRel.Text = ResourceHelper.BtnKeyRel_TEXT ;
				BtnKeyRel.ToolTipText = ResourceHelper.BTN_KEYRELATION_TOOLTIP ;
				BtnServiceRequest.Text = ResourceHelper.BTN_SERVICEREQUEST_TEXT ;
				BtnServiceRequest.ToolTipText = ResourceHelper.BTN_SERVICEREQUEST_TOOLTIP ; 
				BtnPolicyCase.Text = ResourceHelper.BTN_POLICY_CASE_TXT ; 
				BtnPolicyCase.ToolTipText = ResourceHelper.BTN_POLICY_CASE_TOOLTIP ; 
				label_priority.Text = ResourceHelper.LBL_PRIORITY;

				// Activity and posting detail controls are filled only for mail posting; contact
				// posting keeps the designer values.
				if(ConfigManager.Instance.MailPosting) 
				{
					// Need to relable control for activity - if it is only used for activity posting
					toolStripButton.Text = ResourceHelper.LBL_ACTIVITY ;
					label_subject.Text = ResourceHelper.LBL_SUBJECT ;
					label_keyword.Text = ResourceHelper.LBL_KEYWORD ;
					
					checkBox_Attachements.Text = ResourceHelper.CheckBox_DONOTPOST;
					// Enable / show controls based on the user rights
					checkBox_markprivate.Enabled = _SIManager.HasPrivatizationRights;
					checkBox_markprivate.Text = ResourceHelper.LBL_MAIL_MARK_PRIVATE ;
					checkBox_markprivate.Visible = _SIManager.ShowPrivateCheckbox;
					checkBox_Attachements.Location = new System.Drawing.Point(listView_ViewAttachments.Location.X + MARGIN_OFFSET * 3, listView_ViewAttachments.Location.Y - MARGIN_OFFSET * 8);

					checkBox_confirm.Enabled = _SIManager.HasActivityAddRights;
					checkBox_Attachements.Enabled = m_Flags.EnableCheckBox;
					checkBox_confirm.Enabled = m_Flags.EnableActivityChBox;

					textBox_subject_desc.BackColor = this.BackColor;
					textBox_subject_desc.BorderStyle = BorderStyle.None;
					textBox_subject_desc.ReadOnly = true;
					if(m_MailAttachment.Count > 0)
						groupBox_MailAttachment.Text = ResourceHelper.SS_DESC_SELECTED_ATTACHMENTS;
					btnPreviouslyPostedTo.Visible = m_Flags.EnablePreviouslyPostedTo;
					if(!m_Flags.EnablePreviouslyPostedTo)
					{
						btnPost.TabIndex = 0;
						btnCancel.TabIndex = 1;
					}

					// The subject box starts with the decoded mail subject; a single supplied mail
					// overrides it with its own subject, and several mails leave it empty.
					if (m_SOMailInfo != null)
						textBox_subject_desc.Text = Util.SmartUtil.RemoveContextCode(Tortaza.SmartOffice.Client.SmartOfficeClientLib.Converter.Base64ToString(m_SOMailInfo.GetAttrValue(MailProp.Subject)));
					
					//Added for CASP 296 - set the file names to activity description from smartpad
					if(m_SOMultipleMailInfo.Count == 1) 
					{
						textBox_subject_desc.Text = Util.SmartUtil.RemoveContextCode(Tortaza.SmartOffice.Client.SmartOfficeClientLib.Converter.Base64ToString(m_SOMultipleMailInfo.GetAt(0).GetAttrValue(MailProp.Subject)));
					} 
					else if(m_SOMultipleMailInfo.Count > 1)
						textBox_subject_desc.Text = string.Empty;

					// Gets data from shell
					GetUserProfile();
					// Populate Keywords
					PopulateKeywordInList();
					// Populate Category
					PopulateCategoryInList();
					// Populate the Activity Type/SubType
					PopulateActivityTypeList();
					// Subtypes are loaded for the type chosen by PopulateActivityTypeList, which
					// set the profile first through GetUserProfile.
					PopulateActivitySubTypeList(comboBox_Type.SelectedIndex);
					// Populate the Priority List for Activity
					PopulatePriorityList();

					//Set the COmments with subject on load
					SetChildControlValues();
				}
	
				listView_Contacts.HideSelection = false;
             
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		
		private void InitToolbarsAndButtons()
		{
			try
			{
				// Each module button appears only with the matching license and when its
				// m_UIOption bit does not hide it; some buttons are hidden outright.
				bool bHasPCMLicense = _SIManager.GetUserLicenses(Tortaza.SmartOffice.Client.SmartPost.Constants.Licenses.PCM);
				bool bHasPolicyLicense = _SIManager.GetUserLicenses(Tortaza.SmartOffice.Client.SmartPost.Constants.Licenses.POLICY);
				bool bHasInvestmentLicense = _SIManager.GetUserLicenses(Tortaza.SmartOffice.Client.SmartPost.Constants.Licenses.INVESTMENT);
				bool bHasAcctMasterLicense = _SIManager.GetUserLicenses(Tortaza.SmartOffice.Client.SmartPost.Constants.Licenses.INVESTMENT);
				bool bHasOpportunityLicense = _SIManager.GetUserLicenses(Tortaza.SmartOffice.Client.SmartPost.Constants.Licenses.OPPORTUNITY);
				Util.SmartUtil.LogMessage("Dol Right : " + _SIManager.HasDolLicense.ToString());
				BtnPCM.Visible		= bHasPCMLicense && !((m_UIOption & (int)eToolbar_ViewOption.PCM) == (int)eToolbar_ViewOption.PCM);
				//Policy Button Hidden as we replaced this with PolicyPCM
				BtnPolicy.Visible	= false;
				BtnAcctMaster.Visible = false;
				BtnInvestment.Visible = false;

				BtnOpportunity.Visible = bHasOpportunityLicense && !((m_UIOption & (int)eToolbar_ViewOption.OPPORTUNITY) == (int)eToolbar_ViewOption.OPPORTUNITY);
				BtnChangeMgmt.Visible = (_SIManager.HasChangeMgmtRight);
				BtnServiceRequest.Visible = _SIManager.HasServiceRequestRight; 
				
				// Policy and case search appears with either a policy or a case license.
				BtnPolicyCase.Visible = (bHasPolicyLicense || bHasPCMLicense);

				//Advices
				if (SIManager.Instance.IsColumnExposed(CatalogSearch.CatalogSmartpad, "SmartPadIsDolAdvice") && _SIManager.HasDolLicense )
				{
					// Advice controls need both the catalog column and the license; when the
					// advice check box is hidden, the link moves into its place and stays enabled,
					// and the label widens to fill the space.
					Point oPoint = linkLabel_Advice.Location;
					checkBox_Advice.Visible = !SIManager.Instance.HideAdvicechkbox;
					if (!checkBox_Advice.Visible)
						linkLabel_Advice.Location = new Point(checkBox_Advice.Location.X - 3, checkBox_Advice.Location.Y);
					linkLabel_Advice.Enabled = !checkBox_Advice.Visible;
					if (!checkBox_Advice.Visible)
					{
						label_Advices.Width = label_Advices.Width + checkBox_Advice.Width;
						label_Advices.Location = new Point(oPoint.X + 2, oPoint.Y);
					}
				}
				else
				{
					checkBox_Advice.Enabled = false;
					checkBox_Advice.Checked = false;
					linkLabel_Advice.Enabled = false;
					checkBox_Advice.Visible = false;
					linkLabel_Advice.Visible = false;
					label_Advices.Visible = false;
				}

				// A link text longer than 12 characters pushes the advice label 25 px right and
				// makes it 25 px narrower.
				if (linkLabel_Advice.Text.Length > 12)
				{
					int width = label_Advices.Width - 25;
					label_Advices.Size =new System.Drawing.Size(width, label_Advices.Height);
					label_Advices.Location = new System.Drawing.Point(label_Advices.Location.X + 25, label_Advices.Location.Y);
				}

			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Updates the toolbar button state
		/// </summary>
		/// <param name="bMain">True for main toolbar.</param>
		/// <returns>None.</returns>
		private void UpdateToolbarBtnsState(bool bMain)
		{
			try
			{
				if(bMain)
				{
					// Module buttons are enabled only when the selected row has a Tag, that is a
					// matched contact.
					bool isItemSelected = listView_Contacts.SelectedItems.Count != 0 && listView_Contacts.SelectedItems[0].Tag != null;
					BtnKeyRel.Enabled = isItemSelected;
					BtnPCM.Enabled = isItemSelected;
					BtnPolicy.Enabled = isItemSelected;
					BtnInvestment.Enabled = isItemSelected;
					BtnOpportunity.Enabled = isItemSelected;
					BtnAcctMaster.Enabled = isItemSelected;
					BtnActivity.Enabled = isItemSelected;
					BtnChangeMgmt.Enabled = isItemSelected;
					BtnServiceRequest.Enabled = isItemSelected;
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}

		}
		
		/// <summary>
		/// Disables the checkall button when all item are checked
		/// </summary>
		/// <returns>None.</returns>
		private void UpdateCheckAllBtn()
		{
			try
			{
				bool bAllChecked = false;
				int itemCount = listView_Contacts.Items.Count;
				// Unmatched rows cannot stay checked, so "all checked" means checked count equals
				// rows minus MailContactCount; for example 5 rows with 2 unmatched and 3 checked
				// count as all checked.
				if(itemCount > 0 && itemCount - MailContactCount == listView_Contacts.CheckedItems.Count)
					bAllChecked = true;
				
				BtnCheckAll.Enabled = itemCount > 0;
				BtnCheckAll.Text = (bAllChecked) ? ResourceHelper.BTN_TEXT_UNTAGALL : ResourceHelper.BTN_TEXT_TAGALL;
				BtnCheckAll.ToolTipText = (bAllChecked) ? ResourceHelper.BTN_TOOLTIP_UNTAGALL : ResourceHelper.BTN_TOOLTIP_TAGALL;
				Image oImage = (Image) System.Drawing.Image.FromHbitmap((bAllChecked)
					? SmartPostResource.untagall.GetHbitmap() : SmartPostResource.tagall.GetHbitmap());
				BtnCheckAll.Image = oImage;
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// This function is for resizeing the controls when form size is changed
		/// </summary>
		/// <returns>None.</returns>
		private void ResizeForm()
		{
			try
			{
				// With contact posting, or mail posting with attachments, the contacts box is
				// placed 6 px below the posting box and stretched to 6 px above the attachment
				// box; mail posting without attachments stretches it to the buttons and hides the
				// attachment box.
				if((ConfigManager.Instance.MailPosting == false) || (ConfigManager.Instance.MailPosting == true && m_MailAttachment.Count > 0))
				{
					if(!m_Flags.HideContactUI)
					{
						Point oP1 = new Point(groupBox_SubKeyword.Location.X,
							groupBox_SubKeyword.Location.Y + groupBox_SubKeyword.Height + (MARGIN_OFFSET * 2));
						Point oP2 = new Point(groupBox_MailAttachment.Location.X,
							groupBox_MailAttachment.Location.Y - (MARGIN_OFFSET * 2));
						groupBox_SelectedContact.Location = oP1;
						groupBox_SelectedContact.Size = new System.Drawing.Size(groupBox_SelectedContact.Width , oP2.Y - oP1.Y);
						checkBox_Attachements.Location = new Point(listView_ViewAttachments.Location.X + MARGIN_OFFSET * 3, listView_ViewAttachments.Location.Y - (MARGIN_OFFSET * 8));
					}
				}
				else
				{
					Point oP1 = new Point(groupBox_SubKeyword.Location.X,
						groupBox_SubKeyword.Location.Y + groupBox_SubKeyword.Height + (MARGIN_OFFSET * 2));
					Point oP2 = new Point(panel_Post_Cancel.Location.X,
						panel_Post_Cancel.Location.Y - (MARGIN_OFFSET * 2));
					groupBox_SelectedContact.Location = oP1;
					groupBox_SelectedContact.Size = new System.Drawing.Size(groupBox_SelectedContact.Width, oP2.Y - oP1.Y);
					groupBox_MailAttachment.Visible = false;
				}

				//Align the confirm checkbox with the private checkbox
				checkBox_confirm.Location = new Point(checkBox_markprivate.Location.X, checkBox_confirm.Location.Y);

				if(!m_Flags.EnablePreviouslyPostedTo)
				{
					// With the previously-posted button hidden, Post and Cancel move to 81 px and
					// 162 px right of where that button sits.
					btnPost.Location = new Point(btnPreviouslyPostedTo.Location.X + (MARGIN_OFFSET * 27), btnPreviouslyPostedTo.Location.Y);
					btnCancel.Location = new Point(btnPreviouslyPostedTo.Location.X + (MARGIN_OFFSET * 54),btnPreviouslyPostedTo.Location.Y);
				}

			}
			catch
			{
			}

		}
		/// <summary>
		/// Returns the matching listview item with specified record object.
		/// </summary>
		/// <param name="listview">ListView to search in.</param>
		/// <param name="oRecord">SmartObject to match with.</param>
		/// <returns>The matching index of the item in listview.</returns>
		private int IsExistInList(ListView listview, SmartObject oRecord)
		{
			// Returns the index of the first row whose Tag has the same Id, or -1; rows without a
			// Tag are skipped.
			int nIndex = -1;
			try
			{
				if(SmartObject.IsNull(oRecord))
					return nIndex;
				int nCount = listview.Items.Count;
				for(int i = 0; i < nCount; i++)
				{
					SmartObject oSelectedRecord = (SmartObject) listview.Items[i].Tag;
					if (SmartObject.IsNull(oSelectedRecord))
						continue;
					if(oSelectedRecord.Id ==  oRecord.Id)
					{
						nIndex = listview.Items[i].Index;
						break;
					}
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
			return nIndex;
		}

		/// <summary>
		/// This functio sets the initial position of controls on the form
		/// </summary>
		/// <returns>None.</returns>
		private void SetInitialPosition()
		{
			try
			{
				// Contact posting has no activity view, so the toggle bar is hidden and the detail
				// panel moves up into its place.
				if(!ConfigManager.Instance.MailPosting)
				{
					toolStrip_Activity.Hide();
					toolStripButton.Visible = false;
					panel_splitcontainer.Location = new Point(panel_splitcontainer.Location.X, toolStrip_Activity.Location.Y);
					groupBox_SubKeyword.Size = new Size(groupBox_SelectedContact.Width, panel_splitcontainer.Height + 5 * MARGIN_OFFSET);
				} 
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}


		}

		/// <summary>
		/// Sets the child control values
		/// </summary>
		/// <returns>None.</returns>
		private void SetChildControlValues()
		{
			try
			{
				
				// Durations and the start time are applied before the date values so the pickers
				// compute from them.
				comboBox_status.SelectedIndex = 0; 
				SetReminderValue();
				if(!string.IsNullOrEmpty(m_UserProfile.DefActDuration)) 
					ezDateTimePicker_end.Duration = Convert.ToInt32(m_UserProfile.DefActDuration);
				ezDateTimePicker_end.DateAndTime = System.DateTime.Now;
				ezDateTimePicker_start.IsStartDateTime = true;
				if(!string.IsNullOrEmpty(m_UserProfile.DefActDuration)) 
					ezDateTimePicker_start.Duration = Convert.ToInt32(m_UserProfile.DefActDuration);
				if(!string.IsNullOrEmpty(m_UserProfile.InitialStartTime)) 
					ezDateTimePicker_start.InitialStartTime = m_UserProfile.InitialStartTime;
				// The handler is attached before the start value is set, so any notification that
				// assignment raises already reaches the end picker.
				ezDateTimePicker_start.m_DateTimeHandler  += new DateTimeHandler(UpdateDateTime);
				ezDateTimePicker_start.DateAndTime = System.DateTime.Now;
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		#endregion
		#region - Button and Form Close Event -
		//previously posted contacts
		private void btnPreviouslyPostedTo_Click(object sender, System.EventArgs e)
		{
			// Does nothing when there is no posting history.
			if(m_AlreadyPostedContacts.Count > 0)
			{
				FormAlreadyPosted oFormAlreadyPosted = new FormAlreadyPosted(m_AlreadyPostedContacts, m_SSAlreadyPosted);
				if(oFormAlreadyPosted.ShowDialog() == DialogResult.OK)
					this.Focus();
			}
		}

		private void FormContacts_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			try
			{
				// Stops the watcher started in the Load handler.
				if(oFlashWindow != null)
					oFlashWindow.StopWatching();
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		private void FormContacts_Shown(object sender, System.EventArgs e)
		{
			// Brings the window to the front once it is shown.
			SmartUtil.SetFocus(this.Handle);
		}

	    #endregion
		private void ContextMenuItem_Search_Clicked(object sender, System.EventArgs e)
		{
			try
		    {
				// Works on exactly one selected row; the first sub-item containing '@' is taken as
				// the address to link.
				ListView oListView = (ListView) ((ContextMenuStrip) ((ToolStripMenuItem) sender).Owner).SourceControl;
				int nCountSel = oListView.SelectedItems.Count;
				if(nCountSel != 1) //only one item can be searched at a time
					return;

		    	ListViewItem oLVItem = oListView.SelectedItems[0];
		    	if (oLVItem != null) 
		        {
					string strEmail = string.Empty;
					foreach(ListViewItem.ListViewSubItem item in oLVItem.SubItems)
					{
						if(item.Text.Contains("@")) //the part of the email ---- search from SO contact
						{
							strEmail = item.Text; 
							break;
						}
					}
					if(!string.IsNullOrEmpty(strEmail))
					{
						// The chosen contact gets this address on the server, then replaces the
						// unmatched row and takes its source text.
						SmartObject link = LinkSOContact(strEmail);
						if(link != null)
						{
							link.SetAttrValue(Attributes.ADDRESS, strEmail);
							link.SetAttrValue(Attributes._SOURCE, oLVItem.SubItems[0].Text);
							oLVItem.ForeColor = Color.FromArgb(0xFF,0x00,0x00,0x00);
							oLVItem.Tag = link;
							// Now update this item in the listview
							UpdateList(link,oListView,m_SSInfoContacts);
						}
					}
		        }
		    }
		    // Handle any exceptions that may have occurred
		    catch(Exception ex) 
		    {
		    	SmartUtil.LogException(ex);
		    }
		}

		private void ContextMenuItem_Create_Clicked(object sender, System.EventArgs e)
		{
			try
			{
				ListView oListView = (ListView) ((ContextMenuStrip) ((ToolStripMenuItem) sender).Owner).SourceControl;
				int nCountSel = oListView.SelectedItems.Count;
				if(nCountSel != 1) //only one item can be created at a time
					return;
				
				ListViewItem oLVItem = oListView.SelectedItems[0];
				if (oLVItem != null) 
				{
					string strEmail = string.Empty;
					foreach(ListViewItem.ListViewSubItem item in oLVItem.SubItems)
					{
						if(item.Text.Contains("@")) //the part of the email ---- search from SO contact
						{
							strEmail = item.Text; 
							break;
						}
					}

					if(!string.IsNullOrEmpty(strEmail))
					{
						// We have to create a SmartObject that contains the Attribute like
						// LastName, FirstName, ContactType. We have to store those 3 info in 
						// m_NewContactInfo object in the BtnSearch_Click() function. Then
						// we better set the e-mail address in 'CreateSOContact()' function.
						m_NewContactInfo.SetAttrValue("LastName", "");
						m_NewContactInfo.SetAttrValue("FirstName", "");
						m_NewContactInfo.SetAttrValue("SearchType", "");

						SmartObject oNewContact = CreateSOContact(strEmail);
						if(oNewContact != null)
						{
							oLVItem.ForeColor = Color.FromArgb(0xFF,0x00,0x00,0x00);
							oLVItem.Tag = oNewContact;
							// Now update this item in the listview
							UpdateList(oNewContact,oListView,m_SSInfoContacts);
						}
					}
				}
			}
			// Handle any exceptions that may have occurred
			catch(Exception ex) 
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Creates the new contact
		/// </summary>
		/// <param name="email"></param>
		/// <returns></returns>
		private SmartObject CreateSOContact(string email)
		{
			SmartObject oSOContact = null;
			try
			{
				// The form is prefilled from m_NewContactInfo; the search type is applied only
				// when one is stored.
				string LastName = m_NewContactInfo.GetAttrValue("LastName");
				string FirstName = m_NewContactInfo.GetAttrValue("FirstName");
				string SearchType = m_NewContactInfo.GetAttrValue("SearchType");
				FormNewContact NewContactForm = new FormNewContact();
				NewContactForm.ContactEmail = email;
				NewContactForm.ContactLastName = LastName;
				NewContactForm.ContactFirstName = FirstName;
				if(!string.IsNullOrEmpty(SearchType))
					NewContactForm.ContactSearchType = Convert.ToInt32(SearchType);
				if(NewContactForm.ShowDialog() == DialogResult.OK)
				{
					string strRequestXML = NewContactForm.ContactXml;
					string strResponseXML = _SIManager.SendRequestXML(strRequestXML);
					SmartObjectArray oInsertContactResult = _SIManager.ParseResponse2(strResponseXML, ConfigManager.Instance.GetResponseTemplate("INSERT_CONTACT"));
					if (!_SIManager.IsResponseStatusOK)
					{
						ProgressBar.End();
						UIManager.ShowMessage(_SIManager.GetLastErrorMessage());
						return null;
					}

					SmartObject oContactResult = new SmartObject();
					// The result keeps only the new Id, the name from the form, a fixed source
					// label and the address, enough for a list row.
					oContactResult.Id = oInsertContactResult.GetAt(0).Id;
					oContactResult.SetAttrValue(Attributes.FULLNAME, NewContactForm.FullName);
					oContactResult.SetAttrValue(Attributes._SOURCE, "SmartOffice");
					// With no address passed in, the address typed in the form is used.
					if(string.IsNullOrEmpty(email))
						oContactResult.SetAttrValue(Attributes.ADDRESS, NewContactForm.ContactEmail);
					else
						oContactResult.SetAttrValue(Attributes.ADDRESS, email);
					if(MailContactCount != 0)
						MailContactCount-=1;
					oSOContact = oContactResult;
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}

			return oSOContact;
		}

		/// <summary>
		/// Creates a new relation of the contact from the SO
		/// </summary>
		/// <param name="email"></param>
		/// <returns></returns>
		private SmartObject LinkSOContact(string email)
		{
			SmartObject oSOContact = null;
			try
			{
				// Returns null when the search is cancelled, empty or fails; otherwise the first
				// chosen contact gets the address on the server.
				SmartObjectArray searchArray = SearchSOContact();
				if(SmartObjectArray.IsNullOrEmpty(searchArray))
					return oSOContact;
				SmartObject searchResult = searchArray.GetAt(0);
				if(searchResult == null)
					return oSOContact;
				XmlNode updateContactXml = _SIManager.LoadXMLTemplate(SIRequestXMLIds.UpdateContact);
				_SIManager.SetNodeValue(updateContactXml, Contact.Id, searchResult.Id);
				_SIManager.SetNodeValue(updateContactXml, Contact.Address, email);
				_SIManager.SendRequestXML(updateContactXml.OuterXml);
				if (!_SIManager.IsResponseStatusOK)
				{
					ProgressBar.End();
					UIManager.ShowMessage(_SIManager.GetLastErrorMessage());
					return null;
				}

				if(MailContactCount != 0)
					MailContactCount-=1;
				oSOContact = searchResult;
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
			return oSOContact;
		}

		/// <summary>
		/// Just Search contact in SO withot showing Process Result
		/// </summary>
		/// <returns></returns>
		private SmartObjectArray SearchSOContact()
		{
			SmartObjectArray matchContacts = null;
			try
			{
				
				#region - Search Window -
				// Same search as the ref overload, but the results are shown in the link layout
				// and the user's selection is returned.
				DialogResult rslt = DialogResult.Cancel;
				FormSearchContacts SearchContactForm = new FormSearchContacts();
				
				rslt = SearchContactForm.ShowDialog();
				if(rslt == DialogResult.OK)
				{
					string contactExpr = SearchContactForm.SIExpr ;
					string companyExpr = SearchContactForm.SIExpr_Business;
					m_NewContactInfo.SetAttrValue("LastName", SearchContactForm.LastName);
					m_NewContactInfo.SetAttrValue("FirstName", SearchContactForm.FirstName);

					int nType = (int) SearchContactForm.ContactSearchType;
					m_NewContactInfo.SetAttrValue("SearchType", String.Format("{0}", nType));

					SmartObjectArray oSearchResult =  GoForContactSearch(contactExpr, companyExpr, SearchContactForm);
					if(SmartObjectArray.IsNullOrEmpty(oSearchResult))
						return matchContacts;
					SSInfo oSSInfo = ConfigManager.Instance.GetFormInfo(SSInfoIds.LinkContacts);
					matchContacts = ShowSOContacts(oSearchResult, oSSInfo);
				}
				#endregion
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
			return matchContacts;
		}

		#region
		private void linkLabel_Advice_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// The dialog receives the current lists and note; they are replaced only on OK.
				Form_RecordTags formRecordTags = new Form_RecordTags();
				formRecordTags.SelectedAdviceIds = _SelectedAdviceIds;
				formRecordTags.SelectedAdvices = _SelectedAdvices;
				formRecordTags.RecordTagNote = _RecordTagNote;
				if (formRecordTags.ShowDialog() == DialogResult.OK)
				{
					_SelectedAdviceIds = formRecordTags.SelectedAdviceIds;
					_SelectedAdvices = formRecordTags.SelectedAdvices;
					_RecordTagNote = formRecordTags.RecordTagNote;
				}

				// Any chosen advice turns off and disables the private flag; the label lists the
				// names joined by ", ".
				if (_SelectedAdviceIds.Count > 0)
				{
					checkBox_markprivate.Checked = false;
					checkBox_markprivate.Enabled = false;
					label_Advices.Text = String.Join(", ", _SelectedAdvices.ToArray());
				}
				else
				{
					checkBox_markprivate.Enabled = true;
					label_Advices.Text = ResourceHelper.TXT_NONE;
				}

			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}
		
		private void checkBox_Advice_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				// Advice and private are exclusive: ticking advice unticks and disables private;
				// unticking clears the chosen ids and re-enables private.
				if (checkBox_Advice.Checked)
				{
					linkLabel_Advice.Enabled = true;
					checkBox_markprivate.Checked = false;
					checkBox_markprivate.Enabled = false;
				}
				else
				{
					linkLabel_Advice.Enabled = false;
					_SelectedAdviceIds.Clear();
					label_Advices.Text = ResourceHelper.TXT_NONE;
					checkBox_markprivate.Enabled = true;
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		private void checkBox_markprivate_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				// Ticking private clears and disables the advice controls; unticking re-enables
				// them only with the license.
				if (checkBox_markprivate.Checked)
				{
					checkBox_Advice.Checked = false;
					checkBox_Advice.Enabled = false;
					_SelectedAdviceIds.Clear();
					label_Advices.Text = ResourceHelper.TXT_NONE;
					linkLabel_Advice.Enabled = false;
				}
				else
					if (_SIManager.HasDolLicense)
					{
						checkBox_Advice.Enabled = true;
						linkLabel_Advice.Enabled = true;
						label_Advices.Text = ResourceHelper.TXT_NONE;
					}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}
		#endregion

		#region Code automatically created
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer layout code; it starts with the activity panel collapsed so posting details
		/// show first, makes Enter press Post, and attaches the handlers that Load does not attach
		/// itself.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormContacts));
			this.listView_Contacts = new System.Windows.Forms.ListView();
			this.btnPost = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.panel_Post_Cancel = new System.Windows.Forms.Panel();
			this.btnPreviouslyPostedTo = new System.Windows.Forms.Button();
			this.toolStrip_main = new System.Windows.Forms.ToolStrip();
			this.BtnSearch = new System.Windows.Forms.ToolStripButton();
			this.BtnKeyRel = new System.Windows.Forms.ToolStripButton();
			this.BtnActivity = new System.Windows.Forms.ToolStripButton();
			this.BtnPolicy = new System.Windows.Forms.ToolStripButton();
			this.BtnPCM = new System.Windows.Forms.ToolStripButton();
			this.BtnInvestment = new System.Windows.Forms.ToolStripButton();
			this.BtnOpportunity = new System.Windows.Forms.ToolStripButton();
			this.BtnAcctMaster = new System.Windows.Forms.ToolStripButton();
			this.BtnChangeMgmt = new System.Windows.Forms.ToolStripButton();
			this.BtnServiceRequest = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.BtnPolicyCase = new System.Windows.Forms.ToolStripButton();
			this.BtnCheckAll = new System.Windows.Forms.ToolStripButton();
			this.listView_ViewAttachments = new System.Windows.Forms.ListView();
			this.panel_maintoolbar = new System.Windows.Forms.Panel();
			this.groupBox_SelectedContact = new System.Windows.Forms.GroupBox();
			this.groupBox_MailAttachment = new System.Windows.Forms.GroupBox();
			this.checkBox_Attachements = new System.Windows.Forms.CheckBox();
			this.splitContainer = new System.Windows.Forms.SplitContainer();
			this.checkBox_sharedoc = new System.Windows.Forms.CheckBox();
			this.label_category = new System.Windows.Forms.Label();
			this.comboBox_category = new System.Windows.Forms.ComboBox();
			this.label_Advices = new System.Windows.Forms.Label();
			this.linkLabel_Advice = new System.Windows.Forms.LinkLabel();
			this.checkBox_Advice = new System.Windows.Forms.CheckBox();
			this.checkBox_confirm = new System.Windows.Forms.CheckBox();
			this.checkBox_markprivate = new System.Windows.Forms.CheckBox();
			this.label_keyword = new System.Windows.Forms.Label();
			this.label_subject = new System.Windows.Forms.Label();
			this.textBox_subject_desc = new System.Windows.Forms.TextBox();
			this.comboBox_keyword = new System.Windows.Forms.ComboBox();
			this.comboBox_priority = new System.Windows.Forms.ComboBox();
			this.label_priority = new System.Windows.Forms.Label();
			this.checkBox_Untimed = new System.Windows.Forms.CheckBox();
			this.comboBox_primarycontact = new System.Windows.Forms.ComboBox();
			this.label_primarycontact = new System.Windows.Forms.Label();
			this.label_endTime = new System.Windows.Forms.Label();
			this.label_startTime = new System.Windows.Forms.Label();
			this.comboBox_status = new System.Windows.Forms.ComboBox();
			this.label_status = new System.Windows.Forms.Label();
			this.comboBox_reminder = new System.Windows.Forms.ComboBox();
			this.label_reminder = new System.Windows.Forms.Label();
			this.comboBox_subtype = new System.Windows.Forms.ComboBox();
			this.label_subtype = new System.Windows.Forms.Label();
			this.comboBox_Type = new System.Windows.Forms.ComboBox();
			this.label_type = new System.Windows.Forms.Label();
			this.groupBox_SubKeyword = new System.Windows.Forms.GroupBox();
			this.panel_toolbarActivity = new System.Windows.Forms.Panel();
			this.toolStrip_Activity = new System.Windows.Forms.ToolStrip();
			this.toolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.panel_splitcontainer = new System.Windows.Forms.Panel();
			this.ezDateTimePicker_end = new EzDateTimePicker();
			this.ezDateTimePicker_start = new EzDateTimePicker();
			this.panel_Post_Cancel.SuspendLayout();
			this.toolStrip_main.SuspendLayout();
			this.panel_maintoolbar.SuspendLayout();
			this.groupBox_SelectedContact.SuspendLayout();
			this.groupBox_MailAttachment.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			this.groupBox_SubKeyword.SuspendLayout();
			this.panel_toolbarActivity.SuspendLayout();
			this.toolStrip_Activity.SuspendLayout();
			this.panel_splitcontainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// listView_Contacts
			// 
			resources.ApplyResources(this.listView_Contacts, "listView_Contacts");
			this.listView_Contacts.FullRowSelect = true;
			this.listView_Contacts.GridLines = true;
			this.listView_Contacts.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listView_Contacts.HideSelection = false;
			this.listView_Contacts.MultiSelect = false;
			this.listView_Contacts.Name = "listView_Contacts";
			this.listView_Contacts.ShowItemToolTips = true;
			this.listView_Contacts.UseCompatibleStateImageBehavior = false;
			this.listView_Contacts.View = System.Windows.Forms.View.Details;
			this.listView_Contacts.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView_Contacts_ColumnClick);
			this.listView_Contacts.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listView_Contacts_ItemChecked);
			this.listView_Contacts.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listView_Contacts_ItemSelectionChanged);
			this.listView_Contacts.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listView_Contacts_MouseClick);
			// 
			// btnPost
			// 
			resources.ApplyResources(this.btnPost, "btnPost");
			this.btnPost.Name = "btnPost";
			this.btnPost.UseVisualStyleBackColor = true;
			this.btnPost.Click += new System.EventHandler(this.btnPost_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// panel_Post_Cancel
			// 
			resources.ApplyResources(this.panel_Post_Cancel, "panel_Post_Cancel");
			this.panel_Post_Cancel.Controls.Add(this.btnPreviouslyPostedTo);
			this.panel_Post_Cancel.Controls.Add(this.btnCancel);
			this.panel_Post_Cancel.Controls.Add(this.btnPost);
			this.panel_Post_Cancel.Name = "panel_Post_Cancel";
			// 
			// btnPreviouslyPostedTo
			// 
			resources.ApplyResources(this.btnPreviouslyPostedTo, "btnPreviouslyPostedTo");
			this.btnPreviouslyPostedTo.Name = "btnPreviouslyPostedTo";
			this.btnPreviouslyPostedTo.UseVisualStyleBackColor = true;
			this.btnPreviouslyPostedTo.Click += new System.EventHandler(this.btnPreviouslyPostedTo_Click);
			// 
			// toolStrip_main
			// 
			resources.ApplyResources(this.toolStrip_main, "toolStrip_main");
			this.toolStrip_main.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.BtnSearch,
				this.BtnKeyRel,
				this.BtnActivity,
				this.BtnPolicy,
				this.BtnPCM,
				this.BtnInvestment,
				this.BtnOpportunity,
				this.BtnAcctMaster,
				this.BtnChangeMgmt,
				this.BtnServiceRequest,
				this.toolStripSeparator3,
				this.BtnPolicyCase,
				this.BtnCheckAll});
			this.toolStrip_main.Name = "toolStrip_main";
			// 
			// BtnSearch
			// 
			this.BtnSearch.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.BtnSearch, "BtnSearch");
			this.BtnSearch.Image = SmartPostResource.search;
			this.BtnSearch.Name = "BtnSearch";
			this.BtnSearch.Click += new System.EventHandler(this.BtnSearch_Click);
			// 
			// BtnKeyRel
			// 
			this.BtnKeyRel.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.BtnKeyRel, "BtnKeyRel");
			this.BtnKeyRel.Image = SmartPostResource.KeyRel;
			this.BtnKeyRel.Name = "BtnKeyRel";
			this.BtnKeyRel.Click += new System.EventHandler(this.BtnKeyRel_Click);
			// 
			// BtnActivity
			// 
			resources.ApplyResources(this.BtnActivity, "BtnActivity");
			this.BtnActivity.Image = SmartPostResource.search;
			this.BtnActivity.Name = "BtnActivity";
			this.BtnActivity.Click += new System.EventHandler(this.BtnActivity_Click);
			// 
			// BtnPolicy
			// 
			resources.ApplyResources(this.BtnPolicy, "BtnPolicy");
			this.BtnPolicy.Image = SmartPostResource.policy;
			this.BtnPolicy.Name = "BtnPolicy";
			this.BtnPolicy.Click += new System.EventHandler(this.BtnPolicy_Click);
			// 
			// BtnPCM
			// 
			this.BtnPCM.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.BtnPCM, "BtnPCM");
			this.BtnPCM.Image = SmartPostResource.newbus;
			this.BtnPCM.Name = "BtnPCM";
			this.BtnPCM.Click += new System.EventHandler(this.BtnPCM_Click);
			// 
			// BtnInvestment
			// 
			resources.ApplyResources(this.BtnInvestment, "BtnInvestment");
			this.BtnInvestment.Image = SmartPostResource.invest;
			this.BtnInvestment.Name = "BtnInvestment";
			this.BtnInvestment.Click += new System.EventHandler(this.BtnInvestment_Click);
			// 
			// BtnOpportunity
			// 
			resources.ApplyResources(this.BtnOpportunity, "BtnOpportunity");
			this.BtnOpportunity.Image = SmartPostResource.opportunity;
			this.BtnOpportunity.Name = "BtnOpportunity";
			this.BtnOpportunity.Click += new System.EventHandler(this.BtnOpportunity_Click);
			// 
			// BtnAcctMaster
			// 
			resources.ApplyResources(this.BtnAcctMaster, "BtnAcctMaster");
			this.BtnAcctMaster.Image = SmartPostResource.accounts;
			this.BtnAcctMaster.Name = "BtnAcctMaster";
			this.BtnAcctMaster.Click += new System.EventHandler(this.BtnAcctMaster_Click);
			// 
			// BtnChangeMgmt
			// 
			resources.ApplyResources(this.BtnChangeMgmt, "BtnChangeMgmt");
			this.BtnChangeMgmt.Image = SmartPostResource.changemgmt;
			this.BtnChangeMgmt.Name = "BtnChangeMgmt";
			this.BtnChangeMgmt.Click += new System.EventHandler(this.BtnChangeMgmt_Click);
			// 
			// BtnServiceRequest
			// 
			resources.ApplyResources(this.BtnServiceRequest, "BtnServiceRequest");
			this.BtnServiceRequest.Image = SmartPostResource.showrequest;
			this.BtnServiceRequest.Name = "BtnServiceRequest";
			this.BtnServiceRequest.Click += new System.EventHandler(this.BtnServiceRequest_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
			// 
			// BtnPolicyCase
			// 
			resources.ApplyResources(this.BtnPolicyCase, "BtnPolicyCase");
			this.BtnPolicyCase.Image = SmartPostResource.newbus;
			this.BtnPolicyCase.Name = "BtnPolicyCase";
			this.BtnPolicyCase.Click += new System.EventHandler(this.BtnPolicyCase_Click);
			// 
			// BtnCheckAll
			// 
			this.BtnCheckAll.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.BtnCheckAll, "BtnCheckAll");
			this.BtnCheckAll.Image = SmartPostResource.tagall;
			this.BtnCheckAll.Name = "BtnCheckAll";
			this.BtnCheckAll.Click += new System.EventHandler(this.BtnCheckAll_Click);
			// 
			// listView_ViewAttachments
			// 
			resources.ApplyResources(this.listView_ViewAttachments, "listView_ViewAttachments");
			this.listView_ViewAttachments.FullRowSelect = true;
			this.listView_ViewAttachments.GridLines = true;
			this.listView_ViewAttachments.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listView_ViewAttachments.HideSelection = false;
			this.listView_ViewAttachments.Name = "listView_ViewAttachments";
			this.listView_ViewAttachments.ShowItemToolTips = true;
			this.listView_ViewAttachments.UseCompatibleStateImageBehavior = false;
			this.listView_ViewAttachments.View = System.Windows.Forms.View.Details;
			this.listView_ViewAttachments.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvViewAttachments_ColumnClick);
			this.listView_ViewAttachments.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvViewAttachments_ItemChecked);
			// 
			// panel_maintoolbar
			// 
			resources.ApplyResources(this.panel_maintoolbar, "panel_maintoolbar");
			this.panel_maintoolbar.Controls.Add(this.toolStrip_main);
			this.panel_maintoolbar.Name = "panel_maintoolbar";
			// 
			// groupBox_SelectedContact
			// 
			resources.ApplyResources(this.groupBox_SelectedContact, "groupBox_SelectedContact");
			this.groupBox_SelectedContact.Controls.Add(this.panel_maintoolbar);
			this.groupBox_SelectedContact.Controls.Add(this.listView_Contacts);
			this.groupBox_SelectedContact.Name = "groupBox_SelectedContact";
			this.groupBox_SelectedContact.TabStop = false;
			// 
			// groupBox_MailAttachment
			// 
			resources.ApplyResources(this.groupBox_MailAttachment, "groupBox_MailAttachment");
			this.groupBox_MailAttachment.Controls.Add(this.checkBox_Attachements);
			this.groupBox_MailAttachment.Controls.Add(this.listView_ViewAttachments);
			this.groupBox_MailAttachment.Name = "groupBox_MailAttachment";
			this.groupBox_MailAttachment.TabStop = false;
			// 
			// checkBox_Attachements
			// 
			resources.ApplyResources(this.checkBox_Attachements, "checkBox_Attachements");
			this.checkBox_Attachements.Name = "checkBox_Attachements";
			this.checkBox_Attachements.UseVisualStyleBackColor = true;
			this.checkBox_Attachements.CheckedChanged += new System.EventHandler(this.checkBox_Attachements_CheckedChanged);
			// 
			// splitContainer
			// 
			resources.ApplyResources(this.splitContainer, "splitContainer");
			this.splitContainer.Name = "splitContainer";
			// 
			// splitContainer.Panel1
			// 
			this.splitContainer.Panel1.Controls.Add(this.checkBox_sharedoc);
			this.splitContainer.Panel1.Controls.Add(this.label_category);
			this.splitContainer.Panel1.Controls.Add(this.comboBox_category);
			this.splitContainer.Panel1.Controls.Add(this.label_Advices);
			this.splitContainer.Panel1.Controls.Add(this.linkLabel_Advice);
			this.splitContainer.Panel1.Controls.Add(this.checkBox_Advice);
			this.splitContainer.Panel1.Controls.Add(this.checkBox_confirm);
			this.splitContainer.Panel1.Controls.Add(this.checkBox_markprivate);
			this.splitContainer.Panel1.Controls.Add(this.label_keyword);
			this.splitContainer.Panel1.Controls.Add(this.label_subject);
			this.splitContainer.Panel1.Controls.Add(this.textBox_subject_desc);
			this.splitContainer.Panel1.Controls.Add(this.comboBox_keyword);
			// 
			// splitContainer.Panel2
			// 
			this.splitContainer.Panel2.Controls.Add(this.comboBox_priority);
			this.splitContainer.Panel2.Controls.Add(this.label_priority);
			this.splitContainer.Panel2.Controls.Add(this.checkBox_Untimed);
			this.splitContainer.Panel2.Controls.Add(this.comboBox_primarycontact);
			this.splitContainer.Panel2.Controls.Add(this.label_primarycontact);
			this.splitContainer.Panel2.Controls.Add(this.label_endTime);
			this.splitContainer.Panel2.Controls.Add(this.label_startTime);
			this.splitContainer.Panel2.Controls.Add(this.comboBox_status);
			this.splitContainer.Panel2.Controls.Add(this.label_status);
			this.splitContainer.Panel2.Controls.Add(this.comboBox_reminder);
			this.splitContainer.Panel2.Controls.Add(this.label_reminder);
			this.splitContainer.Panel2.Controls.Add(this.comboBox_subtype);
			this.splitContainer.Panel2.Controls.Add(this.label_subtype);
			this.splitContainer.Panel2.Controls.Add(this.comboBox_Type);
			this.splitContainer.Panel2.Controls.Add(this.label_type);
			this.splitContainer.Panel2.Controls.Add(this.ezDateTimePicker_end);
			this.splitContainer.Panel2.Controls.Add(this.ezDateTimePicker_start);
			this.splitContainer.Panel2Collapsed = true;
			// 
			// checkBox_sharedoc
			// 
			resources.ApplyResources(this.checkBox_sharedoc, "checkBox_sharedoc");
			this.checkBox_sharedoc.Name = "checkBox_sharedoc";
			this.checkBox_sharedoc.UseVisualStyleBackColor = true;
			// 
			// label_category
			// 
			resources.ApplyResources(this.label_category, "label_category");
			this.label_category.Name = "label_category";
			// 
			// comboBox_category
			// 
			this.comboBox_category.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboBox_category, "comboBox_category");
			this.comboBox_category.FormattingEnabled = true;
			this.comboBox_category.Name = "comboBox_category";
			this.comboBox_category.Sorted = true;
			// 
			// label_Advices
			// 
			this.label_Advices.AutoEllipsis = true;
			resources.ApplyResources(this.label_Advices, "label_Advices");
			this.label_Advices.Name = "label_Advices";
			// 
			// linkLabel_Advice
			// 
			resources.ApplyResources(this.linkLabel_Advice, "linkLabel_Advice");
			this.linkLabel_Advice.Name = "linkLabel_Advice";
			this.linkLabel_Advice.TabStop = true;
			this.linkLabel_Advice.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_Advice_LinkClicked);
			// 
			// checkBox_Advice
			// 
			resources.ApplyResources(this.checkBox_Advice, "checkBox_Advice");
			this.checkBox_Advice.Name = "checkBox_Advice";
			this.checkBox_Advice.UseVisualStyleBackColor = true;
			this.checkBox_Advice.CheckedChanged += new System.EventHandler(this.checkBox_Advice_CheckedChanged);
			// 
			// checkBox_confirm
			// 
			resources.ApplyResources(this.checkBox_confirm, "checkBox_confirm");
			this.checkBox_confirm.Name = "checkBox_confirm";
			this.checkBox_confirm.UseVisualStyleBackColor = true;
			this.checkBox_confirm.CheckedChanged += new System.EventHandler(this.checkBox_confirm_CheckedChanged);
			// 
			// checkBox_markprivate
			// 
			resources.ApplyResources(this.checkBox_markprivate, "checkBox_markprivate");
			this.checkBox_markprivate.Name = "checkBox_markprivate";
			this.checkBox_markprivate.UseVisualStyleBackColor = true;
			this.checkBox_markprivate.CheckedChanged += new System.EventHandler(this.checkBox_markprivate_CheckedChanged);
			// 
			// label_keyword
			// 
			resources.ApplyResources(this.label_keyword, "label_keyword");
			this.label_keyword.Name = "label_keyword";
			// 
			// label_subject
			// 
			resources.ApplyResources(this.label_subject, "label_subject");
			this.label_subject.Name = "label_subject";
			// 
			// textBox_subject_desc
			// 
			resources.ApplyResources(this.textBox_subject_desc, "textBox_subject_desc");
			this.textBox_subject_desc.BackColor = System.Drawing.SystemColors.Window;
			this.textBox_subject_desc.Name = "textBox_subject_desc";
			this.textBox_subject_desc.TabStop = false;
			// 
			// comboBox_keyword
			// 
			resources.ApplyResources(this.comboBox_keyword, "comboBox_keyword");
			this.comboBox_keyword.FormattingEnabled = true;
			this.comboBox_keyword.Name = "comboBox_keyword";
			this.comboBox_keyword.Sorted = true;
			// 
			// comboBox_priority
			// 
			this.comboBox_priority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboBox_priority, "comboBox_priority");
			this.comboBox_priority.FormattingEnabled = true;
			this.comboBox_priority.Name = "comboBox_priority";
			// 
			// label_priority
			// 
			resources.ApplyResources(this.label_priority, "label_priority");
			this.label_priority.Name = "label_priority";
			// 
			// checkBox_Untimed
			// 
			resources.ApplyResources(this.checkBox_Untimed, "checkBox_Untimed");
			this.checkBox_Untimed.Name = "checkBox_Untimed";
			this.checkBox_Untimed.UseVisualStyleBackColor = true;
			this.checkBox_Untimed.CheckedChanged += new System.EventHandler(this.checkBox_Untimed_CheckedChanged);
			// 
			// comboBox_primarycontact
			// 
			this.comboBox_primarycontact.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboBox_primarycontact, "comboBox_primarycontact");
			this.comboBox_primarycontact.FormattingEnabled = true;
			this.comboBox_primarycontact.Name = "comboBox_primarycontact";
			// 
			// label_primarycontact
			// 
			resources.ApplyResources(this.label_primarycontact, "label_primarycontact");
			this.label_primarycontact.Name = "label_primarycontact";
			// 
			// label_endTime
			// 
			resources.ApplyResources(this.label_endTime, "label_endTime");
			this.label_endTime.Name = "label_endTime";
			// 
			// label_startTime
			// 
			resources.ApplyResources(this.label_startTime, "label_startTime");
			this.label_startTime.Name = "label_startTime";
			// 
			// comboBox_status
			// 
			this.comboBox_status.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboBox_status, "comboBox_status");
			this.comboBox_status.FormattingEnabled = true;
			this.comboBox_status.Items.AddRange(new object[] {
				resources.GetString("comboBox_status.Items"),
				resources.GetString("comboBox_status.Items1"),
				resources.GetString("comboBox_status.Items2"),
				resources.GetString("comboBox_status.Items3")});
			this.comboBox_status.Name = "comboBox_status";
			// 
			// label_status
			// 
			resources.ApplyResources(this.label_status, "label_status");
			this.label_status.Name = "label_status";
			// 
			// comboBox_reminder
			// 
			resources.ApplyResources(this.comboBox_reminder, "comboBox_reminder");
			this.comboBox_reminder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_reminder.FormattingEnabled = true;
			this.comboBox_reminder.Items.AddRange(new object[] {
				resources.GetString("comboBox_reminder.Items"),
				resources.GetString("comboBox_reminder.Items1"),
				resources.GetString("comboBox_reminder.Items2"),
				resources.GetString("comboBox_reminder.Items3"),
				resources.GetString("comboBox_reminder.Items4"),
				resources.GetString("comboBox_reminder.Items5"),
				resources.GetString("comboBox_reminder.Items6"),
				resources.GetString("comboBox_reminder.Items7"),
				resources.GetString("comboBox_reminder.Items8"),
				resources.GetString("comboBox_reminder.Items9"),
				resources.GetString("comboBox_reminder.Items10"),
				resources.GetString("comboBox_reminder.Items11"),
				resources.GetString("comboBox_reminder.Items12"),
				resources.GetString("comboBox_reminder.Items13"),
				resources.GetString("comboBox_reminder.Items14"),
				resources.GetString("comboBox_reminder.Items15"),
				resources.GetString("comboBox_reminder.Items16"),
				resources.GetString("comboBox_reminder.Items17"),
				resources.GetString("comboBox_reminder.Items18"),
				resources.GetString("comboBox_reminder.Items19"),
				resources.GetString("comboBox_reminder.Items20"),
				resources.GetString("comboBox_reminder.Items21"),
				resources.GetString("comboBox_reminder.Items22"),
				resources.GetString("comboBox_reminder.Items23"),
				resources.GetString("comboBox_reminder.Items24")});
			this.comboBox_reminder.Name = "comboBox_reminder";
			// 
			// label_reminder
			// 
			resources.ApplyResources(this.label_reminder, "label_reminder");
			this.label_reminder.Name = "label_reminder";
			// 
			// comboBox_subtype
			// 
			this.comboBox_subtype.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_subtype.DropDownWidth = 140;
			resources.ApplyResources(this.comboBox_subtype, "comboBox_subtype");
			this.comboBox_subtype.FormattingEnabled = true;
			this.comboBox_subtype.Name = "comboBox_subtype";
			this.comboBox_subtype.Sorted = true;
			this.comboBox_subtype.DropDown += new System.EventHandler(this.comboBox_DropDown);
			// 
			// label_subtype
			// 
			resources.ApplyResources(this.label_subtype, "label_subtype");
			this.label_subtype.Name = "label_subtype";
			// 
			// comboBox_Type
			// 
			resources.ApplyResources(this.comboBox_Type, "comboBox_Type");
			this.comboBox_Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_Type.FormattingEnabled = true;
			this.comboBox_Type.Name = "comboBox_Type";
			this.comboBox_Type.Sorted = true;
			this.comboBox_Type.DropDown += new System.EventHandler(this.comboBox_DropDown);
			this.comboBox_Type.SelectedIndexChanged += new System.EventHandler(this.comboBox_Type_SelectedIndexChanged);
			// 
			// label_type
			// 
			resources.ApplyResources(this.label_type, "label_type");
			this.label_type.Name = "label_type";
			// 
			// groupBox_SubKeyword
			// 
			resources.ApplyResources(this.groupBox_SubKeyword, "groupBox_SubKeyword");
			this.groupBox_SubKeyword.Controls.Add(this.panel_toolbarActivity);
			this.groupBox_SubKeyword.Controls.Add(this.panel_splitcontainer);
			this.groupBox_SubKeyword.Name = "groupBox_SubKeyword";
			this.groupBox_SubKeyword.TabStop = false;
			// 
			// panel_toolbarActivity
			// 
			resources.ApplyResources(this.panel_toolbarActivity, "panel_toolbarActivity");
			this.panel_toolbarActivity.Controls.Add(this.toolStrip_Activity);
			this.panel_toolbarActivity.Name = "panel_toolbarActivity";
			// 
			// toolStrip_Activity
			// 
			resources.ApplyResources(this.toolStrip_Activity, "toolStrip_Activity");
			this.toolStrip_Activity.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip_Activity.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.toolStripButton,
				this.toolStripSeparator1});
			this.toolStrip_Activity.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.toolStrip_Activity.Name = "toolStrip_Activity";
			// 
			// toolStripButton
			// 
			resources.ApplyResources(this.toolStripButton, "toolStripButton");
			this.toolStripButton.Image = SmartPostResource.view_activity_details;
			this.toolStripButton.Name = "toolStripButton";
			this.toolStripButton.Click += new System.EventHandler(this.toolStripButton_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// panel_splitcontainer
			// 
			resources.ApplyResources(this.panel_splitcontainer, "panel_splitcontainer");
			this.panel_splitcontainer.Controls.Add(this.splitContainer);
			this.panel_splitcontainer.Name = "panel_splitcontainer";
			// 
			// ezDateTimePicker_end
			// 
			this.ezDateTimePicker_end.DateAndTime = new System.DateTime(2007, 5, 16, 0, 0, 0, 0);
			resources.ApplyResources(this.ezDateTimePicker_end, "ezDateTimePicker_end");
			this.ezDateTimePicker_end.IsStartDateTime = false;
			this.ezDateTimePicker_end.Name = "ezDateTimePicker_end";
			// 
			// ezDateTimePicker_start
			// 
			this.ezDateTimePicker_start.DateAndTime = new System.DateTime(2007, 5, 16, 0, 0, 0, 0);
			resources.ApplyResources(this.ezDateTimePicker_start, "ezDateTimePicker_start");
			this.ezDateTimePicker_start.IsStartDateTime = false;
			this.ezDateTimePicker_start.Name = "ezDateTimePicker_start";
			// 
			// FormContacts
			// 
			this.AcceptButton = this.btnPost;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.groupBox_SubKeyword);
			this.Controls.Add(this.groupBox_MailAttachment);
			this.Controls.Add(this.groupBox_SelectedContact);
			this.Controls.Add(this.panel_Post_Cancel);
			this.Name = "FormContacts";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormContacts_FormClosing);
			this.Load += new System.EventHandler(this.FormContacts_LoadEvent);
			this.Shown += new System.EventHandler(this.FormContacts_Shown);
			this.SizeChanged += new System.EventHandler(this.FormContacts_SizeChangedEvent);
			this.panel_Post_Cancel.ResumeLayout(false);
			this.toolStrip_main.ResumeLayout(false);
			this.toolStrip_main.PerformLayout();
			this.panel_maintoolbar.ResumeLayout(false);
			this.groupBox_SelectedContact.ResumeLayout(false);
			this.groupBox_MailAttachment.ResumeLayout(false);
			this.groupBox_MailAttachment.PerformLayout();
			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.Panel1.PerformLayout();
			this.splitContainer.Panel2.ResumeLayout(false);
			this.splitContainer.Panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
			this.splitContainer.ResumeLayout(false);
			this.groupBox_SubKeyword.ResumeLayout(false);
			this.panel_toolbarActivity.ResumeLayout(false);
			this.toolStrip_Activity.ResumeLayout(false);
			this.toolStrip_Activity.PerformLayout();
			this.panel_splitcontainer.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
	
}
