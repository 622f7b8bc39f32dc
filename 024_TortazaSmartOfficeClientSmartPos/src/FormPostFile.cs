/*
 * Runs a modal dialog in which the user gathers contacts and files, links contacts to module
 * records and sets posting options; on Post it copies the choices into fields that the caller
 * reads through the public properties once ShowDialog returns OK. Before showing the form, the
 * caller seeds it through SetFlags, SOMailInfo, SubjectDesc, AddRecords, AddAlreadyPostedContacts
 * and LinkedDirectory. m_Flags starts null and is dereferenced during load, so SetFlags has to
 * come first. The Load handler builds both grids once from that state. Toolbar buttons query the
 * server through SIManager, let the user choose in FormSOContacts, and write the chosen record's
 * id and display text into the selected contact's LinkedWith attributes. The file grid takes files
 * from a file dialog or by drag-and-drop, and it edits its Description and Keyword cells in place
 * through one hidden TextBox.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Tortaza.SmartOffice.Client.SmartPost.Forms;
using Tortaza.SmartOffice.Client.SmartPost.Util;
using ProgressBar = Tortaza.SmartOffice.Client.SmartPost.Util.ProgressBar;
using System.Linq; 

namespace Tortaza.SmartOffice.Client.SmartPost
{
	/// <summary>
	/// Form for posting files against contacts.
	/// </summary>
	internal class FormPostFile : System.Windows.Forms.Form
	{
		/// <summary>
		/// Guards FormContacts_LoadEvent so its setup runs once. It is set true only at the end of
		/// a load that got through every step, so a load that stopped at the session check or threw
		/// leaves it false.
		/// </summary>
		private	bool						m_IsFormLoaded;
        /// <summary>
        /// Set only through LinkedDirectory, before the form loads. When true, the file grid takes
        /// the directory layout, drag-and-drop and the file context menu are off, the file toolbar
        /// panel is hidden, link-only is forced on, and the advice controls are not offered.
        /// </summary>
        private bool _bLinkedDirectory;
        /// <summary>
		/// Initial UI option
		/// </summary>
		private int						m_UIOption			= (int) eUIOption.NONE;
		/// <summary>
		/// Variable for storing Email information
		/// </summary>
		private SmartObject				m_SOMailInfo;
		/// <summary>
		/// Variable for storing records after searching
		/// </summary>
		private	SmartObjectArray		m_TotalRecords;
		/// <summary>
		/// Variable for storing contacts which are checked by user
		/// </summary>
		private SmartObjectArray		m_SelectedContacts;									//Contacts which are checked
		/// <summary>
		/// Holds file records. AddAlreadyPostedContacts fills it before load to seed the file grid.
		/// On Post it is replaced by every record in listView_alreadyposted. IsAlreadyPostedContact
		/// also looks ids up in it when mail contacts are auto-selected.
		/// </summary>
		private SmartObjectArray		m_AlreadyPostedContacts;
		/// <summary>
		/// Office id that SmartUtil.GetContactsOffices reports for the checked contacts during
		/// Post; it stays empty until a Post gets past the multiple-office check.
		/// </summary>
		private string					m_SelectedOfficeId;
		/// <summary>
		/// Variable for storing infomation about contacts SSInfo stored in sssinfos.xml
		/// </summary>
		private SSInfo					m_SSAlreadyPosted,
										m_SSInfoContacts,										//"Contacts"
										m_SSInfoKeyRel_Indv,									//"KeyRelations_Indv"
										m_SSInfoKeyRel_Bus,										//"KeyRelations_Bus"
										m_SSInfoSOContact;										//"Contacts"
		/// <summary>
		/// Variable to store keyword
		/// </summary>
		private	string					m_Keyword;
		/// <summary>
		/// Variable to store category
		/// </summary>
		private	string					m_Category;
		/// <summary>
		/// Variable to store description/subject
		/// </summary>
		private string					m_Subject_Desc;
		/// <summary>
		/// Variable to store Category<Name,Value> mapping
		/// </summary>
		Hashtable						m_CategoryMap;
		/// <summary>
		/// Variable to store flags
		/// </summary>
		private Flags					m_Flags;
		/// <summary>
		/// Variable to store Activity information
		/// </summary>
		private ActivityInfo			m_ActivityInfo;
		/// <summary>
		/// Variable to store Activity search conditon
		/// </summary>
		private string					m_ActSearchCondition;
		/// <summary>
		/// Variable to store Change management object
		/// </summary>
		private ChangeMgmt				m_ChangeMgmt;
		/// <summary>
		/// Variable to store UnSelected contacts
		/// </summary>
		private SmartObjectArray		m_UnSelectedContacts;
		/// <summary>
		/// Helper that fetches a contact's module records, supplies their column layout and display
		/// text, and builds the request for the current SmartOffice context.
		/// </summary>
		private Module					m_Module;
		/// <summary>
		/// Sub-item index that UpdateLviFromTextEditBox maps to the file description attribute; any
		/// other edited index is written to the keyword attribute, so the Description column has to
		/// sit at this position.
		/// </summary>
		private const int				_ColumnIndex_Description	= 5;
		private const int				_ColumnIndex_Keyword		= 6;
		/// <summary>
		/// Row under the pointer at the last MouseDown in the file grid, or null when the press
		/// missed every row; the inline editor reads from and writes back to this row.
		/// </summary>
		private ListViewItem			_CurrentListViewItem;
		/// <summary>
		/// Single TextBox parented to the file grid and moved over one cell at a time for inline
		/// editing; it stays hidden when no cell is being edited.
		/// </summary>
		private TextBox					_TextEditbox;
		/// <summary>
		/// Column index returned by GetSubItemAt for the last mouse press; it is -1 when the press
		/// fell outside every column.
		/// </summary>
		private int						_IndexOfSelectedSubItem;
		/// <summary>
		/// Initializing Margin for Control Alignment in Window
		/// </summary>
		readonly int					MARGIN_OFFSET				= 3;
		/// <summary>
		/// Counts the mail contacts with an empty record id that InitMailContacts adds as grey rows
		/// without a Tag. lvContacts_ItemChecked refuses to keep such rows checked, so
		/// UpdateCheckAllBtn subtracts this count from the row total.
		/// </summary>
		private int						MailContactCount			= 0;

		/// <summary>
		/// Advice ids picked in Form_RecordTags. A non-empty list turns Mark Private off and locks
		/// it. The list is cleared when advice is unchecked or when Mark Private or Link Only is
		/// checked.
		/// </summary>
		private List<string> _SelectedAdviceIds = new List<string>();
		/// <summary>
		/// Display names paired with _SelectedAdviceIds; they are joined with ", " into
		/// label_Advices.
		/// </summary>
		private List<string> _SelectedAdvices = new List<string>(); 
		/// <summary>
		/// Passed into Form_RecordTags and read back when it returns OK, together with
		/// _DisclosureDate; the caller sees both through read-only properties.
		/// </summary>
		private string _RecommendationDate = string.Empty;
		private string _DisclosureDate = string.Empty;
		/// <summary>
		/// User id returned through OboUserId. It becomes the signed-in user's id when advice is
		/// checked and the OBOUserId column is exposed, is replaced by the pick from FormUsers, and
		/// is emptied when advice is unchecked or Mark Private or Link Only is checked.
		/// </summary>
		string m_OboUserId = string.Empty;

		/// <summary>
		/// Note text passed into Form_RecordTags and taken back when that dialog returns OK;
		/// RecordTagNotes also lets the caller read or preset it.
		/// </summary>
		private string _RecordTagNote = string.Empty;

		/// <summary>
		/// Set's true for first time screenload after desc field is assigned,update done to inform changetext event of initial txtchange
		/// </summary>
		private const bool INITIAL_DESCRIPTION = true;

		private System.Windows.Forms.GroupBox groupBox_SubKeyword;
		private System.Windows.Forms.CheckBox checkBox_linkonly;
		private System.Windows.Forms.CheckBox checkBox_markprivate;
		private System.Windows.Forms.CheckBox checkBox_makezip;
		private System.Windows.Forms.Label label_keyword;
		private System.Windows.Forms.Label label_subject;
		private System.Windows.Forms.TextBox textBox_subject_desc;
		private System.Windows.Forms.Label label_category;
		private System.Windows.Forms.ComboBox comboBox_category;
		private System.Windows.Forms.ComboBox comboBox_keyword;
		private System.Windows.Forms.GroupBox groupBox_SelectedContact;
		private System.Windows.Forms.Panel panel_maintoolbar;
		private System.Windows.Forms.ToolStrip toolStrip_main;
		private System.Windows.Forms.ToolStripButton BtnSearch;
		private System.Windows.Forms.ToolStripButton BtnKeyRel;
		private System.Windows.Forms.ToolStripButton BtnActivity;
		private System.Windows.Forms.ToolStripButton BtnPolicy;
		private System.Windows.Forms.ToolStripButton BtnPCM;
		private System.Windows.Forms.ToolStripButton BtnInvestment;
		private System.Windows.Forms.ToolStripButton BtnOpportunity;
		private System.Windows.Forms.ToolStripButton BtnAcctMaster;
		private System.Windows.Forms.ToolStripButton BtnChangeMgmt;
		private System.Windows.Forms.ToolStripButton BtnServiceRequest;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripButton BtnCheckAll;
		private System.Windows.Forms.ListView listView_Contacts;
		private System.Windows.Forms.GroupBox groupBox_AlreadyPosted;
		private System.Windows.Forms.Panel panel_alreadyposted;
		private System.Windows.Forms.ToolStrip toolStrip_second;
		private System.Windows.Forms.ToolStripButton BtnRemoveFile;
		private System.Windows.Forms.ToolStripButton BtnAddFile;
		/// <summary>
		/// ListViewEx raises ScrollEvent, which the constructor subscribes to so the inline editor
		/// can be hidden while the grid scrolls.
		/// </summary>
		private ListViewEx listView_alreadyposted;
		private System.Windows.Forms.Panel panel_Post_Cancel;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnPost;
		private System.Windows.Forms.CheckBox checkBox_sharedoc;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private LinkLabel linkLabel_Advice;
		private CheckBox checkBox_Advice;
		private Label label_Advices;
		private TextBox textBox_OBOUserId;
		private LinkLabel Link_OBO;

		/// <summary>
		/// Constructs a FormPostFile object
		/// </summary>
		/// <param name="eUIOption">UI option to be loaded on FormInit</param>
        public FormPostFile(int eUIOption)
		{
			// Failures during construction are logged and swallowed, so the caller always gets a
			// form object, even if part of the setup below did not run.
			try
			{
				// Has to run first, because the lines below attach handlers to
				// listView_alreadyposted and add a child control to it, and this call creates that
				// grid.
				InitializeComponent();
				m_UIOption					= eUIOption;
				// The record containers start empty rather than null, so AddRecords and
				// AddAlreadyPostedContacts can append to them before the form loads.
				m_SOMailInfo				= new SmartObject();
				m_TotalRecords				= new SmartObjectArray();
				m_AlreadyPostedContacts		= new SmartObjectArray();
				m_Keyword					= string.Empty;
				m_Category					= string.Empty;
				m_Subject_Desc				= string.Empty;
				m_ActSearchCondition		= string.Empty;
				m_CategoryMap				= new Hashtable();
				// Remains null until the caller assigns SetFlags; the load path dereferences it in
				// InitFormControl, ResizeForm and the first-row selection.
				m_Flags						= null;
				m_ActivityInfo				= new ActivityInfo();
				m_ChangeMgmt				= new ChangeMgmt();
				// Replaced by the unselected list from FormSOContacts whenever a search dialog
				// returns OK, and also passed by ref to UIManager.SetItemState.
				m_UnSelectedContacts		= null;
				m_Module					= new Module();
				m_SelectedOfficeId			= string.Empty;
                _bLinkedDirectory           = false;
				m_IsFormLoaded				= false;
				// Hides the inline editor whenever the grid scrolls, so the box does not stay over
				// a cell that has moved away.
				listView_alreadyposted.ScrollEvent += new EventHandler(listView_alreadyposted_ScrollEvent);
				// The editor starts at zero size at the origin. Because it is a child of the file
				// grid, its Location uses the grid's client coordinates, which match the SubItem
				// Bounds used to place it.
				_TextEditbox				= new TextBox();
				_TextEditbox.Size			= new Size(0,0);
				_TextEditbox.Location		= new Point(0,0);
				// Return commits the edit and Escape only hides the box; losing focus also commits
				// through the Leave handler.
				_TextEditbox.KeyDown		+= new KeyEventHandler(_TextEditbox_KeyDown);
				_TextEditbox.Leave			+= new EventHandler(_TextEditbox_Leave);
				listView_alreadyposted.Controls.Add(_TextEditbox);
				_TextEditbox.Hide();
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

        #region Events and methods for searching multiple contacts event

        /// <summary>
        /// Shows the contact search dialog and merges the results into the contacts grid. Check and
        /// link state of rows that are already checked is carried over to matching results before
        /// the user makes the final pick.
        /// </summary>
        private void BtnSearch_Click(object sender, System.EventArgs e)
		{
			try
			{
				//Before all the button actions Check Server connection
				if(!CheckServer()) return;
				int nSearchType				= 0;
				// Returns an empty array when the user cancels the search dialog, and null when
				// GoForContactSearch reported an error or found nothing; either way the handler
				// returns on the next line.
				SmartObjectArray oSOContacts= SearchSOContact(ref nSearchType);
				//If user cancelled do nothing.
				if(SmartObjectArray.IsNullOrEmpty(oSOContacts)) return;
				//Get the rows user has checked!
				string[] oCheckedIds			= UIManager.GetCheckedRecordIds(listView_Contacts);
				SmartObjectArray oCheckedRecords= UIManager.GetCheckedRecords(listView_Contacts);
				// GoForContactSearch wraps the whole result in one SmartObject that holds the
				// arrays named "Contacts" and "Businesses", so both names are looked up inside the
				// first element.
				SmartObject oSOContact = oSOContacts.GetAt(0);
				SmartObjectArray oContacts		= oSOContact.GetArrayByName("Contacts");
				if(!SmartObjectArray.IsNullOrEmpty(oContacts))
				{
					// Copies LinkedWith and _LinkedWith from the checked grid rows onto the result
					// records that have the same id, so finding a contact again does not drop a
					// link that was already made.
					CopyLinkedWithInfo(oCheckedRecords,oContacts);
					//Set it back to the grid!
					SetSelectedStatus(oCheckedIds,oContacts);
				}
				oContacts = oSOContact.GetArrayByName("Businesses");
				if(!SmartObjectArray.IsNullOrEmpty(oContacts))
				{
					CopyLinkedWithInfo(oCheckedRecords,oContacts);
					//Set it back to the grid!
					SetSelectedStatus(oCheckedIds,oContacts);
				}
				//We should show only what user has types, not what has been there by default.
				SmartObjectArray oSearchedContacts	= ShowSOContacts(oSOContacts,m_SSInfoSOContact);
				//Keep track of unselected items
				UIManager.SetItemState(ref oSearchedContacts,ref m_UnSelectedContacts,ref listView_Contacts);
				//Initialize listview with contacts
				InitContacts(oSearchedContacts,listView_Contacts,m_SSInfoContacts);

				// Brings focus back to this form after the modal dialogs have closed.
				SmartUtil.SetFocus(Handle);
				listView_Contacts.Select();
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Runs the key-relationship search for the selected contact after a session check;
		/// ProcessKeyRel reports its own errors.
		/// </summary>
		private void BtnKeyRel_Click(object sender, System.EventArgs e)
		{
			try
			{
				//Before all the button actions Check Server connection
				if(!CheckServer()) return;
				ProcessKeyRel();
				SmartUtil.SetFocus(Handle);
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// The module buttons share one flow: a session check, then ProcessLinkedWith for one
		/// module. A server error from SIManager is reported first, because a failed request also
		/// leaves no records; after that a false return means the contact has no records in that
		/// module.
		/// </summary>
		private void BtnPCM_Click(object sender, System.EventArgs e)
		{
			SIManager		oSIManager	= SIManager.Instance;
			try
			{
                //Before all the button actions Check Server connection
                if (!CheckServer()) return;
				// ProcessLinkedWith returns false only when the module search came back empty; on
				// no selection, cancel or an exception it returns true, so no extra message is
				// shown.
				bool			bOk			=  ProcessLinkedWith((int)eModule.PCM);
				if(!oSIManager.IsResponseStatusOK)
				{
					ProgressBar.End();
					EzMessageBox.ShowMessage(Handle,oSIManager.GetLastErrorMessage(),string.Empty,ConfigManager.Instance.AppName);
					return;
				}
				if(!bOk)
				{
					ProgressBar.End();
					EzMessageBox.ShowMessage(Handle,ResourceHelper.MSG_CONTACTS_NOPCM,string.Empty,ConfigManager.Instance.AppName);
				}
				SmartUtil.SetFocus(Handle);
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Same flow as BtnPCM_Click, for the POLICY module and its no-policy message.
		/// </summary>
		private void BtnPolicy_Click(object sender, System.EventArgs e)
		{
			SIManager		oSIManager	= SIManager.Instance;
			try
			{
				//Before all the button actions Check Server connection
				if(!CheckServer()) return;
				bool			bOk			=  ProcessLinkedWith((int)eModule.POLICY);
				if(!oSIManager.IsResponseStatusOK)
				{
					ProgressBar.End();
					EzMessageBox.ShowMessage(Handle,oSIManager.GetLastErrorMessage(),string.Empty,ConfigManager.Instance.AppName);
					return;
				}
				if(!bOk)
				{
					ProgressBar.End();
					EzMessageBox.ShowMessage(Handle,ResourceHelper.MSG_CONTACTS_NOPOLICY,string.Empty,ConfigManager.Instance.AppName);
				}
				SmartUtil.SetFocus(Handle);
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Same flow as BtnPCM_Click, for the INVESTMENT module.
		/// </summary>
		private void BtnInvestment_Click(object sender, System.EventArgs e)
		{
			SIManager		oSIManager	= SIManager.Instance;
			try
			{
				//Before all the button actions Check Server connection
				if(!CheckServer()) return;
				bool			bOk			=  ProcessLinkedWith((int)eModule.INVESTMENT);
				if(!oSIManager.IsResponseStatusOK)
				{
					ProgressBar.End();
					EzMessageBox.ShowMessage(Handle,oSIManager.GetLastErrorMessage(),string.Empty,ConfigManager.Instance.AppName);
					return;
				}
				if(!bOk)
				{
					ProgressBar.End();
					EzMessageBox.ShowMessage(Handle,ResourceHelper.MSG_CONTACTS_NOINVESTMENT,string.Empty,ConfigManager.Instance.AppName);
				}
				SmartUtil.SetFocus(Handle);
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Same flow as BtnPCM_Click, for the ACCTMASTER module.
		/// </summary>
		private void BtnAcctMaster_Click(object sender, System.EventArgs e)
		{
			SIManager		oSIManager	= SIManager.Instance;
			try
			{
				//Before all the button actions Check Server connection
				if(!CheckServer()) return;
				bool			bOk			=  ProcessLinkedWith((int)eModule.ACCTMASTER);
				if(!oSIManager.IsResponseStatusOK)
				{
					ProgressBar.End();
					EzMessageBox.ShowMessage(Handle,oSIManager.GetLastErrorMessage(),string.Empty,ConfigManager.Instance.AppName);
					return;
				}
				if(!bOk)
				{
					ProgressBar.End();
					EzMessageBox.ShowMessage(Handle,ResourceHelper.MSG_CONTACTS_NOACCTMASTER,string.Empty,ConfigManager.Instance.AppName);
				}
				SmartUtil.SetFocus(Handle);
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Same flow as BtnPCM_Click, for the OPPORTUNITY module.
		/// </summary>
		private void BtnOpportunity_Click(object sender, System.EventArgs e)
		{
			SIManager		oSIManager	= SIManager.Instance;
			try
			{
				//Before all the button actions Check Server connection
				if(!CheckServer()) return;
				bool			bOk			=  ProcessLinkedWith((int)eModule.OPPORTUNITY);
				if(!oSIManager.IsResponseStatusOK)
				{
					ProgressBar.End();
					EzMessageBox.ShowMessage(Handle,oSIManager.GetLastErrorMessage(),string.Empty,ConfigManager.Instance.AppName);
					return;
				}
				if(!bOk)
				{
					ProgressBar.End();
					EzMessageBox.ShowMessage(Handle,ResourceHelper.MSG_CONTACTS_NOOPPORTUNITY,string.Empty,ConfigManager.Instance.AppName);
				}
				SmartUtil.SetFocus(Handle);
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Shows the activity search dialog in a loop. When the search finds nothing, a message
		/// appears and the dialog reopens so the user can refine the condition. The loop ends on
		/// Cancel, on a server error, or once an activity was processed.
		/// </summary>
		private void BtnActivity_Click(object sender, System.EventArgs e)
		{
			SIManager		oSIManager	= SIManager.Instance;
			try
			{
				//Before all the button actions Check Server connection
				if(!CheckServer()) return;
				FormSearchActivities	oSearchActivity		= new FormSearchActivities();
				// Hands the form's ActivityInfo object to the dialog; ProcessLinkedActivity later
				// reads its ActivityTypeMap.
				oSearchActivity.SetAcivityInfo				= m_ActivityInfo;
				DialogResult			oResult				= DialogResult.OK;
				do
				{
					oResult			= oSearchActivity.ShowDialog();
					if(oResult == DialogResult.OK)
					{
						// ProcessLinkedActivity reads m_ActSearchCondition instead of taking a
						// parameter, so it has to be assigned before that call.
						m_ActSearchCondition	= oSearchActivity.SIExpr;
						bool	bOk				= ProcessLinkedActivity();
						if(!oSIManager.IsResponseStatusOK)
						{
							ProgressBar.End();
							EzMessageBox.ShowMessage(Handle,oSIManager.GetLastErrorMessage(),string.Empty,ConfigManager.Instance.AppName);
							return;
						}
						if(!bOk)
						{
							ProgressBar.End();
							EzMessageBox.ShowMessage(Handle,ResourceHelper.MSG_CONTACTS_NOACTIVITY,string.Empty,ConfigManager.Instance.AppName);
						}
						else
						{
							SmartUtil.SetFocus(Handle);
							break;
						}
					}
				}while(oResult != DialogResult.Cancel);
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}
		#endregion

		/// <summary>
		/// This methods process Deletion
		/// </summary>
		/// <param name="listview">current control</param>
		private void DeleteFromList(System.Windows.Forms.ListView listview)
		{
			try
			{
				// With nothing selected, a message is shown and nothing is removed.
				int					nSelected		= listview.SelectedItems.Count;
				if(nSelected == 0)
				{
					ProgressBar.End();
					EzMessageBox.ShowMessage(Handle,ResourceHelper.MSG_CONTACT_REMOVE,string.Empty,ConfigManager.Instance.AppName);
					return;
				}
				//We will traverse backword to ensure selected indexes are correct
				for(int nItem = nSelected-1 ; nItem >= 0 ; --nItem)
				{
					// Removing from the end keeps the indexes valid: with two rows selected,
					// SelectedItems[1] is deleted first and SelectedItems[0] second. Deleting in
					// the forward order would shrink the collection and leave index 1 out of
					// range.
					ListViewItem	oItem		= listview.SelectedItems[nItem];
					if(oItem != null)
					{
						//Remove the object from listview
						UIManager.DeleteAt(listview,oItem.Index);
					}
				}
				// Clears the description only if it still holds text set during load (Tag true),
				// then recomputes the Tag-all button for the smaller grid.
				SetDescriptionField(!INITIAL_DESCRIPTION);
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
				// The button's own text records the state: while it shows the tag-all text, a
				// click checks every row, otherwise it unchecks them.
				bool bChecked = BtnCheckAll.Text == ResourceHelper.BTN_TEXT_TAGALL ? true:false;
				UIManager.CheckAll(listView_Contacts,bChecked);
				UpdateCheckAllBtn();
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Validates in a fixed order: session, description, checked contacts, files, single
		/// office. Only when all pass does it copy the choices into the fields behind the public
		/// properties and close with OK.
		/// </summary>
		private void btnPost_Click(object sender, System.EventArgs e)
		{
			try
			{
				//Before all the button actions Check Server connection
				if(!CheckServer()) return;
				// A description is required only while its box is enabled, which happens when
				// compression is on or the form is in linked-directory mode.
				if(textBox_subject_desc.Enabled && string.IsNullOrEmpty(textBox_subject_desc.Text))
				{
					ProgressBar.End();
					DialogResult nResult =	EzMessageBox.ShowMessage(Handle,ResourceHelper.MSG_NO_DESCRIPTION,ConfigManager.Instance.AppName,MessageBoxButtons.OK,MessageBoxIcon.Information);
					textBox_subject_desc.Focus();
					return;
				}
				// When no contact is checked, answering OK goes back to the form; Cancel continues
				// posting without contacts. The prompt is skipped when the flags hide the contact
				// UI.
				if(listView_Contacts.CheckedItems.Count==0 && !m_Flags.HideContactUI)
				{
					ProgressBar.End();
					DialogResult nResult =	EzMessageBox.ShowMessage(Handle,ResourceHelper.MSG_CONTACT_NOSELCONTACTS,ConfigManager.Instance.AppName,MessageBoxButtons.OKCancel,MessageBoxIcon.Question);
					if(nResult == DialogResult.OK) return;
				}
				// When no file is listed, OK goes back to the form, while Cancel closes the whole
				// dialog with DialogResult.Cancel.
				if(listView_alreadyposted.Items.Count == 0)
				{
					ProgressBar.End();
					DialogResult nResult	= EzMessageBox.ShowMessage(Handle,ResourceHelper.MSG_FILE_NOSELECTION,ConfigManager.Instance.AppName,MessageBoxButtons.OKCancel,MessageBoxIcon.Question);
					if(nResult==DialogResult.OK) return;
					DialogResult=DialogResult.Cancel;
					Close();
					return;
				}
				m_SelectedContacts						= UIManager.GetSelectedRecords(listView_Contacts);
				string			sSelectedOfficeId		= string.Empty;
				// The count of distinct offices among the selected contacts is returned; more than
				// one blocks the post, and exactly one fills sSelectedOfficeId.
				if(SmartUtil.GetContactsOffices(ref m_SelectedContacts,ref sSelectedOfficeId) > 1)
				{
					ProgressBar.End();
					DialogResult nResult = EzMessageBox.ShowMessage(Handle,ResourceHelper.MSG_MULTIPLE_OFFICE,ConfigManager.Instance.AppName,MessageBoxButtons.OK,MessageBoxIcon.Information);
					return;
				}
				m_SelectedOfficeId			= sSelectedOfficeId;
				m_AlreadyPostedContacts		= UIManager.GetAllRecords(listView_alreadyposted);
				m_Keyword					= comboBox_keyword.Text;
				// m_CategoryMap maps the shown category text to its stored value. When categories
				// are disabled the map stays empty, and the Hashtable indexer then returns null.
				m_Category					= (string)m_CategoryMap[comboBox_category.Text];
				m_Subject_Desc				= textBox_subject_desc.Text;
				// The options are written into the Flags object the caller passed to SetFlags, so
				// the caller sees them through its own reference.
				m_Flags.MarkPrivate			= checkBox_markprivate.Checked;
				m_Flags.MakeZip				= checkBox_makezip.Checked;
				m_Flags.LinkOnly			= checkBox_linkonly.Checked;
				m_Flags.ShareDoc			= checkBox_sharedoc.Checked;
				// DialogResult is set before Close so that ShowDialog returns OK; the caller
				// should read the properties only in that case.
				DialogResult				= DialogResult.OK;
				Close();
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}
		
		/// <summary>
		/// Handles cancel button click event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Sets Cancel explicitly; the designer also assigns DialogResult.Cancel to this button
			// and makes it the form's CancelButton, so Escape ends here too.
			DialogResult										= DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Same flow as BtnPCM_Click, for CHANGEMGMT; ProcessLinkedWith also turns the status and
		/// resolution codes into text before showing the records.
		/// </summary>
		private void BtnChangeMgmt_Click(object sender, System.EventArgs e)
		{
			SIManager		oSIManager	= SIManager.Instance;
			try
			{
				//Before all the button actions Check Server connection
				if(!CheckServer()) return;
				bool			bOk			=  ProcessLinkedWith((int)eModule.CHANGEMGMT);
				if(!oSIManager.IsResponseStatusOK)
				{
					ProgressBar.End();
					EzMessageBox.ShowMessage(Handle,oSIManager.GetLastErrorMessage(),string.Empty,ConfigManager.Instance.AppName);
					return;
				}
				if(!bOk)
				{
					ProgressBar.End();
					EzMessageBox.ShowMessage(Handle,ResourceHelper.MSG_CONTACT_NOCHANGEMGMT,string.Empty,ConfigManager.Instance.AppName);
				}
				SmartUtil.SetFocus(Handle);
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Same flow as BtnPCM_Click, for SERVICEREQUEST, whose status and severity codes are
		/// turned into text in ProcessLinkedWith.
		/// </summary>
		private void BtnServiceRequest_Click(object sender, System.EventArgs e)
		{
			SIManager		oSIManager	= SIManager.Instance;
			try
			{
				//Before all the button actions Check Server connection
				if(!CheckServer()) return;
				bool			bOk			=  ProcessLinkedWith((int)eModule.SERVICEREQUEST);
				if(!oSIManager.IsResponseStatusOK)
				{
					ProgressBar.End();
					EzMessageBox.ShowMessage(Handle,oSIManager.GetLastErrorMessage(),string.Empty,ConfigManager.Instance.AppName);
					return;
				}
				if(!bOk)
				{
					ProgressBar.End();
					EzMessageBox.ShowMessage(Handle,ResourceHelper.MSG_CONTACT_NOSERVICEREQUEST,string.Empty,ConfigManager.Instance.AppName);
				}
				SmartUtil.SetFocus(Handle);
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Adds the files chosen in a multi-select dialog to the file grid. Blocked extensions are
		/// skipped, and a file that is already listed is only scrolled to and selected, never added
		/// twice.
		/// </summary>
		private void BtnAddFile_Click(object sender, System.EventArgs e)
		{
			try
			{
				OpenFileDialog		oBrowser			= new OpenFileDialog();
				oBrowser.Filter							= "All Files (*.*)|*.*";
				oBrowser.RestoreDirectory				= true;
				oBrowser.Title							= ResourceHelper.TITLE_SELECT_FILES;
				oBrowser.Multiselect					= true;
				if(oBrowser.ShowDialog() == DialogResult.OK)
				{
					DialogResult	dialogResult		= DialogResult.None;
					SIManager		oSIManager			= SIManager.Instance;
					foreach(string strFileName in oBrowser.FileNames)
					{
						System.IO.FileInfo	oFileInfo	= new System.IO.FileInfo(strFileName);
						SmartUtil.LogMessage("File Extension :: " + oFileInfo.Extension);
						// The extension is normalised before the blocked-list lookup: ".PDF"
						// becomes ".pdf" and then "pdf".
						string sExt						= oFileInfo.Extension.ToLower();
						sExt							= sExt.Replace(".",string.Empty);
						if(oSIManager.BlockedFilesExt.Contains(sExt) )
						{						
							// A single blocked file stops the whole action with a stop message.
							// Among several files, the information message is shown once, because
							// dialogResult keeps its first answer; blocked files are then skipped
							// and the rest still added, unless that answer was not OK.
							if(oBrowser.FileNames.Length == 1)
							{
								UIManager.ShowMessage(ResourceHelper.MSG_BLOCKEDFILE,MessageBoxButtons.OK,MessageBoxIcon.Stop);
								return;
							}
							if(dialogResult == DialogResult.None)
							{
								dialogResult			= UIManager.ShowMessage(ResourceHelper.MSG_BLOCKEDFILES,MessageBoxButtons.OK,MessageBoxIcon.Information);						
							}
							if(dialogResult == DialogResult.OK) 
							{
								continue;						
							}
							else
								return;
						}

						// The duplicate test compares record Ids through IsExistInList; -1 means
						// the file is not listed yet.
						SmartObject			oFileRecord		= PostFile.GetFileObject(oFileInfo);
						int					index			= IsExistInList(listView_alreadyposted,oFileRecord);
						if(index < 0)
						{
							// New rows are highlighted. While compression is off,
							// UpdateCellBackground is called with true, the same value
							// checkBox_makezip_CheckedChanged uses for every row in that state.
							ListViewItem	item	= AddRecordToList(oFileRecord,listView_alreadyposted,m_SSAlreadyPosted,false);
							item.BackColor		= Constants.SmartPostColor.RecordHighlight;
							if (!checkBox_makezip.Checked) UIManager.UpdateCellBackground(item, m_SSAlreadyPosted, true);
						}
						else
						{
							// An existing file is not added again; its row is refreshed, scrolled
							// into view, selected and focused instead.
							if (!checkBox_makezip.Checked) UIManager.UpdateCellBackground(listView_alreadyposted.Items[index], m_SSAlreadyPosted, true);
							listView_alreadyposted.Items[index].EnsureVisible();
							listView_alreadyposted.Items[index].Selected	= true;
							listView_alreadyposted.Items[index].Focused		= true;
						}
					}
					// Runs once after all files, so a description set during load is cleared as
					// soon as the file list changes.
					SetDescriptionField(!INITIAL_DESCRIPTION);
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Removes the selected file rows, last selected first, so the SelectedItems indexes stay
		/// valid while rows disappear; with no selection it does nothing.
		/// </summary>
		private void BtnRemoveFile_Click(object sender, System.EventArgs e)
		{
			try
			{
				int				nSelected		= listView_alreadyposted.SelectedItems.Count;
				if(nSelected == 0)	return;
				//We will traverse backword to ensure selected indexes are correct
				for(int nItem = nSelected-1 ; nItem >= 0 ; --nItem)
				{
					ListViewItem	oItem		= listView_alreadyposted.SelectedItems[nItem];
					if(oItem != null)
					{
						//Remove the object from listview
						UIManager.DeleteAt(listView_alreadyposted,oItem.Index);
					}
				}
				// Clears the description set during load, as in BtnAddFile_Click, because the file
				// set has changed.
				SetDescriptionField(!INITIAL_DESCRIPTION);
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Form init event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FormContacts_LoadEvent(object sender, System.EventArgs e)
		{
			// The whole setup runs only on the first Load. If the session check fails, it returns
			// with m_IsFormLoaded still false, and the finally block still closes the progress
			// bar.
			try
			{
				if(!m_IsFormLoaded)
				{
					if(!CheckServer()) return;

					// SmartOffice info is loaded once per session and reused by every later form.
					if(!SIManager.Instance.IsSOInfoLoaded)
						SIManager.Instance.LoadSmartOfficeInfo();
					
					ConfigManager				oConfigMgr	= ConfigManager.Instance;
					// Column layouts come from configuration. The file grid uses the directory
					// layout in linked-directory mode and the file layout otherwise.
					m_SSInfoContacts						= oConfigMgr.GetFormInfo(Constants.SSInfoIds.Contacts);
					m_SSInfoSOContact						= oConfigMgr.GetFormInfo(Constants.SSInfoIds.SOContacts);
					m_SSInfoKeyRel_Indv						= oConfigMgr.GetFormInfo(Constants.SSInfoIds.KeyRelations_Indv);
					m_SSInfoKeyRel_Bus						= oConfigMgr.GetFormInfo(Constants.SSInfoIds.KeyRelations_Bus);
                    if (!_bLinkedDirectory)
                        m_SSAlreadyPosted = oConfigMgr.GetFormInfo(Constants.SSInfoIds.FilesDetail);
                    else
                        m_SSAlreadyPosted = oConfigMgr.GetFormInfo(Constants.SSInfoIds.DirectoryDetail);

					// In enterprise view the search result layout also shows the office name
					// column, matching the "Office : Name" prefix InitContacts adds.
					if(SIManager.Instance.IsEnterpriseView)
						m_SSInfoSOContact.GetSIColumn("OfficeName").Visible	= true;

					// ResizeForm and InitFormControl run before InitListView. InitFormControl
					// sizes the form from m_SSInfoContacts.GetSSWidth, and both read m_Flags.
					ResizeForm();
					InitFormControl();
					UIManager.InitListView(listView_Contacts,ref m_SSInfoContacts);

					//Process current context
					ProcessCurrentContext();
					InitMailContacts(listView_Contacts,m_SSInfoContacts);
					InitAlreadyPostedContact(listView_alreadyposted,m_SSAlreadyPosted);
					// The check and selection handlers are attached only after the grid is filled,
					// so adding the initial rows does not run them once per row.
					listView_Contacts.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvContacts_ItemChecked);
					listView_Contacts.SelectedIndexChanged += new System.EventHandler(this.lvContacts_SelectedIndexChanged);

                    if (!_bLinkedDirectory)
                    {
                        // SHOW_FILE_DRAG is a bit inside m_UIOption; drag-and-drop is wired only
                        // when that bit is set and the form is not in linked-directory mode.
                        bool blExposeDrag = (m_UIOption & (int)eUIOption.SHOW_FILE_DRAG) == (int)eUIOption.SHOW_FILE_DRAG;
                        if (blExposeDrag)
                        {
                            listView_alreadyposted.AllowDrop = true;
                            listView_alreadyposted.DragEnter += new System.Windows.Forms.DragEventHandler(this.listView_alreadyposted_DragEnter);
                            listView_alreadyposted.DragDrop += new System.Windows.Forms.DragEventHandler(this.listView_alreadyposted_DragDrop);
                        }
                    }

					// The contact toolbar (true) and the file toolbar (false) are refreshed
					// separately, followed by the Tag-all button.
					InitToolbarsAndButtons();
					UpdateToolbarBtnsState(true);
					UpdateToolbarBtnsState(false);
					UpdateCheckAllBtn();
					//Set field in accordance with number of files..
					SetDescriptionField(INITIAL_DESCRIPTION);
					//Set Event Handler for textchange of desc field
					textBox_subject_desc.TextChanged += new EventHandler(textBox_subject_desc_TextChanged);
					//Set focus to form
					SmartUtil.SetFocus(Handle);
					// Selecting the first row raises SelectedIndexChanged, which enables the
					// contact toolbar at once when that row carries a record.
					if(!m_Flags.HideContactUI && m_TotalRecords.Count > 0)
					{
						listView_Contacts.Items[0].Selected = true;
						listView_Contacts.Select();
					}
					
					m_IsFormLoaded			= true;
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
			finally
			{
				// Ends the progress bar on every path, including the early return and a caught
				// exception.
				ProgressBar.End();
			}
		}

		/// <summary>
		/// Any change of the description after load marks it as user text, so
		/// SetDescriptionField(false) will not clear it any more.
		/// </summary>
		private void textBox_subject_desc_TextChanged(object sender, EventArgs e)
		{
			try
			{
				textBox_subject_desc.Tag = false;
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		private void lvContacts_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateToolbarBtnsState(true);
		}

		/// <summary>
		/// Rows without a Tag (mail contacts with no record) are forced back to unchecked, which
		/// runs this handler once more for the same row. Rows with a record mirror the check into
		/// IsSelected, which GetSelectedRecords uses on Post.
		/// </summary>
		private void lvContacts_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			try
			{
				SmartObject		oSelected		= (SmartObject)listView_Contacts.Items[e.Item.Index].Tag;
				bool			bOk				= oSelected != null ? true : false;
				if(!bOk)
					listView_Contacts.Items[e.Item.Index].Checked	= bOk;
				if(oSelected != null)
					oSelected.IsSelected							= e.Item.Checked;
				UpdateCheckAllBtn();
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Offers Copy only when every dropped path is an existing file; File.Exists is false for
		/// folders, so a drop that contains one folder is refused as a whole.
		/// </summary>
		private void listView_alreadyposted_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			try
			{
				string[]			s		= (string[])e.Data.GetData(DataFormats.FileDrop , false);
				bool				b		= true;
				foreach (string piece in s) 
				{
					if(!File.Exists(piece))		b = false; ;
				}
				if (b)			e.Effect = System.Windows.Forms.DragDropEffects.Copy;
				else			e.Effect = DragDropEffects.None;
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Handles a drop like BtnAddFile_Click: paths that are not existing files are skipped, a
		/// new file is added and highlighted, and a file that is already listed is brought into
		/// view and selected.
		/// </summary>
		private void listView_alreadyposted_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			try
			{
				string[] s		=  (string[])e.Data.GetData(DataFormats.FileDrop , false);
				foreach (string sFilePath in s)
				{
					if (File.Exists(sFilePath))
					{
						System.IO.FileInfo				oFileInfo		= new System.IO.FileInfo(sFilePath);
						SmartObject						oFileRecord		= PostFile.GetFileObject(oFileInfo);
						int								index			= IsExistInList(listView_alreadyposted,oFileRecord);
						if(index < 0)
						{
							ListViewItem				item			= AddRecordToList(oFileRecord,listView_alreadyposted,m_SSAlreadyPosted,false);
							item.BackColor				= Constants.SmartPostColor.RecordHighlight;
							if (!checkBox_makezip.Checked) UIManager.UpdateCellBackground(item, m_SSAlreadyPosted, true);
						}
						else
						{
							if (!checkBox_makezip.Checked) UIManager.UpdateCellBackground(listView_alreadyposted.Items[index], m_SSAlreadyPosted, true);
							listView_alreadyposted.Items[index].EnsureVisible();
							listView_alreadyposted.Items[index].Selected	= true;
							listView_alreadyposted.Items[index].Focused		= true;
						}
						// Runs per dropped file; only the first call can clear text, because
						// clearing raises TextChanged, which sets Tag to false.
						SetDescriptionField(!INITIAL_DESCRIPTION);
					}
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		private void listView_alreadyposted_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateToolbarBtnsState(false);
		}

		/// <summary>
		/// Wired to Click rather than CheckedChanged: turning link-only on forces compression off
		/// and locks it, and turning it off unlocks compression again.
		/// </summary>
		private void checkBox_linkonly_CheckedChanged(object sender, System.EventArgs e)
		{
			if(checkBox_linkonly.Checked)
			{
				checkBox_makezip.Checked	= false;
				checkBox_makezip.Enabled	= false;
			}
			else
				checkBox_makezip.Enabled	= true;
		}

		/// <summary>
		/// A click selects the focused row. A right-click on a row that carries a record opens a
		/// menu with Delete and Remove link; grey mail rows get no menu.
		/// </summary>
		private void listView_Contacts_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				ListView									lv			= (System.Windows.Forms.ListView)sender;
				lv.FocusedItem.Selected							= true;
				
				if(lv.SelectedItems[0].Tag == null)
					return;

				if(e.Button == MouseButtons.Right)
				{
					ContextMenuStrip						cms			= new ContextMenuStrip();
					// FromHbitmap builds a new Image from the resource bitmap's GDI handle for the
					// menu icon.
					System.Drawing.Image					delete		= Image.FromHbitmap(SmartPostResource.delete.GetHbitmap());
					cms.Items.Add(ResourceHelper.CONTEXT_MENU_TXT_DELETE, delete);
					cms.Items[0].ImageTransparentColor			= Constants.SmartPostColor.Transparent;
					cms.Items[0].Click							+= new EventHandler(ContextMenuItem_Delete_Clicked);
					cms.Items.Add(ResourceHelper.CONTEXT_MENU_TXT_REMOVE_LINK);
					cms.Items[1].Click							+= new EventHandler(ContextMenuItem_RemoveLink_Clicked);
					// The menu opens MARGIN_OFFSET (3) pixels right of and below the pointer.
					cms.Show(listView_Contacts,e.X+MARGIN_OFFSET,e.Y+MARGIN_OFFSET);
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Finds the target grid through the menu's SourceControl, so one handler serves the menus
		/// of both the contacts grid and the file grid.
		/// </summary>
		private void ContextMenuItem_Delete_Clicked(object sender, System.EventArgs e)
		{
			try
			{
				DeleteFromList((ListView)((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl);
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Layout is recomputed on every size change except while minimized.
		/// </summary>
		private void FormContacts_SizeChangedEvent(object sender, System.EventArgs e)
		{
			try
			{
				if(((Form)sender).WindowState != FormWindowState.Minimized)
					ResizeForm();
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		private void listView_Contacts_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			ListViewHelper.ListViewHeaderClick((System.Windows.Forms.ListView)sender,e);
		}

		private void listView_alreadyposted_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			ListViewHelper.ListViewHeaderClick((System.Windows.Forms.ListView)sender,e);
		}

		/// <summary>
		/// Clears the link on the contact selected in the contacts grid, whichever grid opened the
		/// menu.
		/// </summary>
		private void ContextMenuItem_RemoveLink_Clicked(object sender, System.EventArgs e)
		{
			RemoveLinkFromList((ListView)((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl);
		}

		/// <summary>
		/// The file grid's menu offers Delete only, and none at all in linked-directory mode.
		/// </summary>
		private void listView_AlreadyPosted_MouseClick(object sender, MouseEventArgs e)
		{
			try
			{
				ListView									lv			= (System.Windows.Forms.ListView)sender;
				lv.FocusedItem.Selected							= true;
				
				if(lv.SelectedItems[0].Tag == null)
					return;

				if(e.Button == MouseButtons.Right && !_bLinkedDirectory)
				{
					ContextMenuStrip						cms			= new ContextMenuStrip();
					System.Drawing.Image					delete		= Image.FromHbitmap(SmartPostResource.delete.GetHbitmap());
					cms.Items.Add(ResourceHelper.CONTEXT_MENU_TXT_FILE_DELETE	, delete);
					cms.Items[0].ImageTransparentColor			= Constants.SmartPostColor.Transparent;
					cms.Items[0].Click							+= new EventHandler(ContextMenuItem_Delete_Clicked);
					cms.Show(listView_alreadyposted,e.X+MARGIN_OFFSET,e.Y+MARGIN_OFFSET);
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Opens the inline editor over the cell recorded by the last MouseDown. This works only
		/// while compression is off, and only on columns whose header reads "Description" or
		/// "Keyword"; the box takes that cell's bounds, gets the current text fully selected, and
		/// takes focus.
		/// </summary>
		private void listView_alreadyposted_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				if(checkBox_makezip.Checked)
				{
					return;
				}
				if(_CurrentListViewItem != null)
				{
					if(listView_alreadyposted.Columns[_IndexOfSelectedSubItem].Text != "Description" && listView_alreadyposted.Columns[_IndexOfSelectedSubItem].Text != "Keyword")
					{
						return;
					}
					string		sSubItemValue = _CurrentListViewItem.SubItems[_IndexOfSelectedSubItem].Text;
					_TextEditbox.Size			= _CurrentListViewItem.SubItems[_IndexOfSelectedSubItem].Bounds.Size;
					_TextEditbox.Location		= _CurrentListViewItem.SubItems[_IndexOfSelectedSubItem].Bounds.Location;
					_TextEditbox.Show();
					_TextEditbox.Text			= sSubItemValue;
					_TextEditbox.SelectAll();
					_TextEditbox.Focus();
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Records the row and column under the pointer on each press, because DoubleClick carries
		/// no coordinates of its own.
		/// </summary>
		private void listView_alreadyposted_MouseDown(object sender, MouseEventArgs e)
		{
			try
			{
				_CurrentListViewItem		= listView_alreadyposted.GetItemAt(e.X,e.Y);
				_IndexOfSelectedSubItem		= GetSubItemAt(e.X,e.Y);

			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Hides the editor without committing, since the cell it covered has scrolled away.
		/// </summary>
		private void listView_alreadyposted_ScrollEvent(object sender, EventArgs e)
		{
			try
			{
				_TextEditbox.Hide();
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Keeps the open editor aligned with its cell while a column is being resized.
		/// </summary>
		private void listView_alreadyposted_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
		{
			ResizeEditBox();
		}

		/// <summary>
		/// Unchecking compression disables the shared description and keyword, shows a notice and
		/// calls UpdateCellBackground(true) on every file row. Checking it enables them again and
		/// calls UpdateCellBackground(false).
		/// </summary>
		private void checkBox_makezip_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!checkBox_makezip.Checked)
			{
				textBox_subject_desc.Enabled = false;
				comboBox_keyword.Enabled = false;
				EzMessageBox.ShowMessage(ResourceHelper.MSG_UNCHECK_COMPRESS,ConfigManager.Instance.AppName,MessageBoxButtons.OK,MessageBoxIcon.Information);
				if(listView_alreadyposted.Items.Count >0)
				{
					foreach(ListViewItem Item in listView_alreadyposted.Items)
					{
						UIManager.UpdateCellBackground(Item, m_SSAlreadyPosted, true);
					}
				}
			}
			else
			{
				textBox_subject_desc.Enabled = true;
				comboBox_keyword.Enabled = true;
				if(listView_alreadyposted.Items.Count >0)
				{
					foreach(ListViewItem Item in listView_alreadyposted.Items)
					{
						UIManager.UpdateCellBackground(Item, m_SSAlreadyPosted, false);
					}
				}
			}
		}

		/// <summary>
		/// Commits the edit when focus leaves the box, then hides it.
		/// </summary>
		private void _TextEditbox_Leave(object sender, EventArgs e)
		{
			UpdateLviFromTextEditBox();
			_TextEditbox.Hide();
		}

		/// <summary>
		/// Return commits the edit and closes the box; Escape only hides it.
		/// </summary>
		private void _TextEditbox_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				if(e.KeyCode == Keys.Return)
				{
					UpdateLviFromTextEditBox();
					_TextEditbox.Hide();
				}
				if(e.KeyCode == Keys.Escape)
				{
					_TextEditbox.Hide();
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Writes the edited text both to the visible cell and to the row's record. Column index 5
		/// goes to the files description attribute and any other index to the keyword attribute.
		/// </summary>
		private void UpdateLviFromTextEditBox()
		{
			try
			{
				_CurrentListViewItem.SubItems[_IndexOfSelectedSubItem].Text = _TextEditbox.Text;
				string sTempName = _IndexOfSelectedSubItem == _ColumnIndex_Description ? Constants.Attributes._FILESDESCRIPTION : Constants.Attributes._FILEKEYWORD ;
				SmartObject record = (SmartObject)_CurrentListViewItem.Tag;
				record.SetAttrValue(sTempName, _TextEditbox.Text);
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}
		#region User Defined funcations
		/// <summary>
		/// Adds each record in m_TotalRecords to the contacts grid. A record with an empty id is
		/// renamed with the not-found text, greyed, left without a Tag and counted in
		/// MailContactCount. Its source is taken from the mail headers, and with
		/// SELECT_ALL_CONTACTS set, records that have an id and are not already in the
		/// already-posted list are preselected.
		/// </summary>
		private void InitMailContacts(ListView oListView, SSInfo oSSInfo)
		{
			try
			{
				if(m_TotalRecords == null || ! (m_TotalRecords.Count > 0)	)
					return;
				int					nSize						= m_TotalRecords.Count;
				for(int nRow = 0 ; nRow < nSize ; ++nRow)
				{
					SmartObject		oRecord						= m_TotalRecords.GetAt(nRow);
					string s = oRecord.Id;
					if(s.Length == 0)
						oRecord.SetAttrValue(Constants.XMLTags.FullName,ResourceHelper.LBL_CONTACT_NOTFOUND_TEXT);
					string			sEmailAddress				= oRecord.GetAttrValue(Constants.XMLTags.Address);
					string			sEmailSource				= string.Empty;
					// Stores whether the address came from From, To, CC or BCC, or the SmartOffice
					// label when it is found in none of them or is empty.
					sEmailSource								= GetEmailSource(sEmailAddress,m_SOMailInfo);
					oRecord.SetAttrValue(Constants.Attributes._SOURCE,sEmailSource);
                    //only auto select if Automatically select contacts on new-post screen checkbox is checked
					if((m_UIOption & (int)eUIOption.SELECT_ALL_CONTACTS) == (int)eUIOption.SELECT_ALL_CONTACTS && s.Length >0)
					{
						if(!IsAlreadyPostedContact(oRecord))
							oRecord.IsSelected = true;
					}
					// Duplicates are refused (false); AddToList's return is checked for null
					// before the row is styled.
					ListViewItem	oItem						= UIManager.AddToList(oRecord,oListView,oSSInfo,false);
					if(oItem != null)
					{
						if(string.IsNullOrEmpty(s))
						{
							oItem.ForeColor	= Constants.SmartPostColor.SystemGrayText;
							// A grey row is selected only when it is the first record.
							oItem.Selected	= nRow == 0;
							MailContactCount++;
						}
						else 
							oItem.Tag	= oRecord;
					}
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Sets up the grid's columns even when there are no records, then adds each record with
		/// its Tag. Every row is deselected as it is added, then the first row is selected and
		/// focused.
		/// </summary>
		private void InitAlreadyPostedContact(ListView oListView, SSInfo oSSInfo)
		{
			try
			{
				UIManager.InitListView(oListView,ref oSSInfo);
				if(m_AlreadyPostedContacts == null || !(m_AlreadyPostedContacts.Count > 0)	)
					return;
				int					nSize						= m_AlreadyPostedContacts.Count;
				for(int nRow = 0 ; nRow < nSize ; ++nRow)
				{
					SmartObject		oRecord						= m_AlreadyPostedContacts.GetAt(nRow);
					ListViewItem	oItem						= UIManager.AddToList(oRecord,oListView,oSSInfo,false);
					if(oItem != null)
					{
						oItem.Tag		= oRecord;
						oItem.Selected	= false;
						oItem.Focused	= false;
					}
				}
				if(nSize > 0)
				{
					oListView.Items[0].Selected = true;
					oListView.Items[0].Focused = true;
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// This method checks From, To, CC, BCC and returns the source value of the Email Address.
		/// </summary>
		/// <param name="EmailAddress">Email Address to find Source</param>
		/// <param name="oMailInfo">Email information</param>
		/// <returns>Returns the Source[enum- To,From,CC,BCC]</returns>
		private string GetEmailSource(string EmailAddress, SmartObject oMailInfo)
		{
			// The headers are searched in a fixed order: From, then To, CC and BCC. An address
			// that appears in both To and CC is therefore reported as To. The test is a substring
			// search with IndexOf, and after an exception the result is an empty string.
			string				seMailSource				= string.Empty;
			try
			{
				if(string.IsNullOrEmpty(EmailAddress))
					return ResourceHelper.LBL_CONTACT_SMARTOFFICE_TEXT;
				string			EmailFrom					= oMailInfo.GetAttrValue(MailProp.From);
				string			EmailTo						= oMailInfo.GetAttrValue(MailProp.To);
				string			EmailCC						= oMailInfo.GetAttrValue(MailProp.CC);
				string			EmailBCC					= oMailInfo.GetAttrValue(MailProp.BCC);

				if(EmailFrom.IndexOf(EmailAddress) != -1) //AddressIn OC LIST FROM
					seMailSource							= ResourceHelper.SOURCE_FROM;
				else if(EmailTo.IndexOf(EmailAddress) != -1) //Address in TO LIST
					seMailSource							= ResourceHelper.SOURCE_TO;
				else if(EmailCC.IndexOf(EmailAddress) != -1) //Addrss in CC List
					seMailSource							= ResourceHelper.SOURCE_CC;
				else if(EmailBCC.IndexOf(EmailAddress) != -1) //Address in BCC list
					seMailSource							= ResourceHelper.SOURCE_BCC;
				else //AddressIn_NO_LIST_OF_FROM_TO_CC_BCC
					seMailSource							= ResourceHelper.LBL_CONTACT_SMARTOFFICE_TEXT;
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
			return seMailSource;
		}

		/// <summary>
		/// This method initializes listview contols with KeyRelationships
		/// </summary>
		/// <param name="oSOKeyRelations">KeyRelationships SmartObject</param>
		private void InitKeyRel(SmartObject oSOKeyRelations)
		{
			// Goes through the child objects and keeps only those named KeyRelSearch.TopObject.
			// For each it shows a copy tagged with the key-relation source, while the row's Tag
			// keeps the original object.
			try
			{
				if(oSOKeyRelations == null)
					return;
				int							nObjectCount				= oSOKeyRelations.ObjectCount;
				for(int i = 0 ; i < nObjectCount ; ++i)
				{
					SmartObject				oSOkeyrel					= oSOKeyRelations.GetObjectAt(i);
					if(oSOkeyrel.Name.Equals(Constants.KeyRelSearch.TopObject) == false)
						continue;
					SmartObject				oSelectedContact			= new SmartObject();
					oSOkeyrel.GetAllFields(oSelectedContact);
					oSelectedContact.Name								= oSOkeyrel.Name;
					oSelectedContact.IsSelected							= oSOkeyrel.IsSelected;
					oSelectedContact.Id									= oSOkeyrel.Id;
					oSelectedContact.SetAttrValue(Constants.Attributes._SOURCE,	Constants.XMLTags.KeyRelation);
					//Add it to the list
					ListViewItem			oItem						= UIManager.AddToList(oSelectedContact,listView_Contacts,m_SSInfoContacts,false);
					oItem.Tag											= oSOkeyrel;
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// This method initializes listview contols with passed contacts
		/// </summary>
		/// <param name="oSelectedContacts">array of contacts</param>
		private void InitContacts(SmartObjectArray oSelectedContacts, ListView oListView,SSInfo oSSInfo)
		{
			// Default overload, with no row highlight.
			InitContacts(oSelectedContacts,oListView,oSSInfo,false);
		}

		/// <summary>
		/// Marks every record as selected and sets its source to SmartOffice before adding it. A
		/// row is selected only while the grid has no selection yet, so at most the first added row
		/// takes the selection. withcolor highlights new rows; ProcessKeyRel passes true.
		/// </summary>
		private void InitContacts(SmartObjectArray oSelectedContacts, ListView oListView,SSInfo oSSInfo, bool withcolor)
		{
			try
			{
				if(SmartObjectArray.IsNullOrEmpty(oSelectedContacts))
					return;
				int					nSize						= oSelectedContacts.Count;
				for(int nRow = 0 ; nRow < nSize ; ++nRow)
				{
					SmartObject		oSelectedContact			= oSelectedContacts.GetAt(nRow);
					oSelectedContact.IsSelected					= true;
					if(SIManager.Instance.IsEnterpriseView)
					{
						string	sFullName				= oSelectedContact.GetAttrValue(Constants.Attributes.FULLNAME);
						string	sOfficeName				= oSelectedContact.GetAttrValue(Constants.Attributes.OFFICENAME);
						// In enterprise view the office is put before the name: office X and name
						// Y become "X : Y". A record without an office keeps its bare name.
						if(!string.IsNullOrEmpty(sOfficeName)) sFullName = sOfficeName + " : " + sFullName;
						oSelectedContact.SetAttrValue(Constants.Attributes.FULLNAME,sFullName);
					}
					oSelectedContact.SetAttrValue(Constants.Attributes._SOURCE,ResourceHelper.LBL_CONTACT_SMARTOFFICE_TEXT);
					ListViewItem	oItem						= AddRecordToList(oSelectedContact,oListView,oSSInfo,false);
					if(oItem != null && oListView.SelectedItems.Count == 0)
						oItem.Selected							= oSelectedContact.IsSelected;
					if(withcolor)oItem.BackColor = Constants.SmartPostColor.RecordHighlight;
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// This method inserts record in Listview Control.
		/// </summary>
		/// <param name="oContactRecord">Contact Record which needs to be inserted</param>
		/// <returns></returns>
		private ListViewItem AddRecordToList(SmartObject oContactRecord, ListView oListView, SSInfo oSSInfo, bool bAllowDuplicate)
		{
			// Thin wrapper; bAllowDuplicate is passed through to UIManager.AddToList unchanged.
			ListViewItem		oListViewItem = UIManager.AddToList(oContactRecord,oListView,oSSInfo,bAllowDuplicate);
			return oListViewItem;
		}

		/// <summary>
		/// This method updates selected record in list which is modified somewhere.
		/// </summary>
		/// <param name="oSmartObject">Record after updation</param>
		private void UpdateList(SmartObject oSmartObject, ListView oListView, SSInfo oSSInfo)
		{
			// Builds a new SmartObject from oSmartObject.GetFields with the same Id and refreshes
			// the grid row from that object rather than from the record itself.
			try
			{
				SmartObject					oSelected					= new SmartObject();
				oSmartObject.GetFields(oSelected);
				oSelected.Id								= oSmartObject.Id;
				UIManager.UpdateList(oSelected,oListView,oSSInfo);
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Returns an empty array when the dialog is not closed with OK. Otherwise it returns the
		/// result of GoForContactSearch, which is null on a server error or no match. nSearchType
		/// receives the dialog's search type.
		/// </summary>
		private SmartObjectArray SearchSOContact(ref int nSearchType)
		{
			SmartObjectArray			oSOContacts				= new SmartObjectArray();
			try
			{
				FormSearchContacts		oSOContactForm			= new FormSearchContacts();
				DialogResult			result					= oSOContactForm.ShowDialog();
				if(result == DialogResult.OK)
				{
					string				SearchExpr				= oSOContactForm.SIExpr;
					string				SearchExpr1				= oSOContactForm.SIExpr_Business;
					nSearchType									= (int)oSOContactForm.ContactSearchType;
					oSOContacts									= GoForContactSearch(SearchExpr,SearchExpr1,oSOContactForm);
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
			return oSOContacts;
		}

		/// <summary>
		/// Display searched records in a new Contact Search form
		/// </summary>
		/// <param name="oContactArray">Contatcs whch needs to be displayed for search</param>
		/// <returns>Array of selected contacts</returns>
		private SmartObjectArray ShowSOContacts(SmartObjectArray oContactArray, SSInfo SSInfo)
		{
			// Returns null on empty input, on a missing layout or when the user cancels; on OK it
			// returns the chosen records and also replaces m_UnSelectedContacts. For the
			// SOContacts layout, phone, address, birth date and product are formatted first and
			// the list is grouped.
			SmartObjectArray			oSelectedRecords		= null;
			try
			{
				if(SmartObjectArray.IsNullOrEmpty(oContactArray) || SSInfo == null)
					return oSelectedRecords;
				if(SSInfo.Id.Equals(Constants.SSInfoIds.SOContacts))//Show Prefferedphone and Preferedaddress.
				{
					// Only the first element is formatted, because GoForContactSearch wraps every
					// searched array in a single SmartObject.
					SmartObject				oSmartObject					= oContactArray.GetAt(0);
					for(int nArrCount = 0; nArrCount < oSmartObject.ArrayCount; nArrCount++)
					{
						SmartObjectArray	oObjArray						= oSmartObject.GetArrayAt(nArrCount);
						if(oObjArray == null) continue;
						FormatSICols(ref oObjArray);
					}
				}
				FormSOContacts				frmSOContacts			= new FormSOContacts(oContactArray,SSInfo);
				if(SSInfo.Id.Equals(Constants.SSInfoIds.SOContacts))frmSOContacts.ShowGroups = true;
				SmartUtil.SetFocus(frmSOContacts.Handle);
				// Owned by this form's window through WindowWrapper, so the dialog stays above it.
				if(frmSOContacts.ShowDialog(new WindowWrapper(Handle)) == DialogResult.OK)
				{
					oSelectedRecords		= frmSOContacts.SelectedContacts;
					m_UnSelectedContacts	= frmSOContacts.UnSelectedContacts;
				}
				else
					oSelectedRecords		= null;
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
			return oSelectedRecords;
		}

		/// <summary>
		/// Initializes form's buttons and texboxes depending on visibilitity of
		/// individual controls
		/// </summary>
		private void InitFormControl()
		{
			// Sets titles, captions and sizes, then chooses which posting options are on from
			// m_Flags, the UI option bits, user rights and linked-directory mode.
			try
			{
				string						sTitle						= string.Format("{0} - {1} ({2})",ConfigManager.Instance.AppName, SIManager.Instance.SOUserName,SIManager.Instance.SOOfficeName);
				this.Text						= sTitle;
				//Showing the icon in the top Left Corner of the Form
				Icon						= SmartPostResource.ezlogo;
                this.MinimumSize            = new Size(Constants.UIConstants.MIN_WIDTH, Constants.UIConstants.MIN_HEIGHT);

				toolStrip_second.Dock           = System.Windows.Forms.DockStyle.None;
				toolStrip_second.Location		= new Point(panel_alreadyposted.Width - toolStrip_second.Size.Width, panel_alreadyposted.Height - Constants.UIConstants.TOOLBAR_HEIGHT);
				toolStrip_second.Anchor			= AnchorStyles.Bottom |AnchorStyles.Right;
				toolStrip_second.Height			= Constants.UIConstants.TOOLBAR_HEIGHT;
				toolStrip_main.Height			= Constants.UIConstants.TOOLBAR_HEIGHT;
				
				// The width needed is the column layout width plus the chrome around the contacts
				// grid plus 21 pixels. With a form 800 wide, a grid 760 wide and columns totalling
				// 900, that is 900 + 40 + 21 = 961; it is applied and the form centered only when
				// narrower than the primary screen.
				int							nWidthDiff					= (this.Bounds.Width - this.listView_Contacts.Bounds.Width) + (MARGIN_OFFSET * 7) ;
				int							nRequiredWidth				= m_SSInfoContacts.GetSSWidth() +  nWidthDiff;
				Size						sizeScreenSize				= Screen.PrimaryScreen.Bounds.Size; 
				
				if(nRequiredWidth < sizeScreenSize.Width)
				{
					this.Width				= nRequiredWidth;
					SmartUtil.CenterScreen(this);
				}
				groupBox_SubKeyword.Text						= ResourceHelper.LBL_TEXT_POSTINGDETAILS;
				groupBox_SelectedContact.Text					= ResourceHelper.LBL_TEXT_SELECTED_CONTACTS;
				btnCancel.Text			= ResourceHelper.BTN_CANCEL_TEXT;
				btnPost.Text			= ResourceHelper.BTN_POST_TEXT;
				
				groupBox_SubKeyword.Text						= ResourceHelper.LBL_POSTING_GRPBOX;
				checkBox_linkonly.Text							= ResourceHelper.CheckBox_LinkOnly;
				checkBox_makezip.Text							= ResourceHelper.CheckBox_MakeZip;
				checkBox_sharedoc.Text							= ResourceHelper.CheckBox_ShareDoc;
				BtnPCM.Text									= ResourceHelper.BtnPCM_TEXT;
				BtnPCM.ToolTipText							= ResourceHelper.BTN_PCM_TOOLTIP;
				BtnPolicy.Text								= ResourceHelper.BtnPolicy_TEXT;
				BtnPolicy.ToolTipText						= ResourceHelper.BTN_POLICY_TOOLTIP;
				BtnAcctMaster.Text								= ResourceHelper.BtnAcctMaster_TEXT;
				BtnAcctMaster.ToolTipText					= ResourceHelper.BTN_ACCTMASTER_TOOLTIP;
				BtnInvestment.Text							= ResourceHelper.BtnInvestment_TEXT;
				BtnInvestment.ToolTipText					= ResourceHelper.BTN_INVESTMENT_TOOLTIP;
				BtnOpportunity.Text							= ResourceHelper.BtnOpportunity_TEXT;
				BtnOpportunity.ToolTipText					= ResourceHelper.BTN_OPPORTUNITY_TOOLTIP;
				BtnChangeMgmt.Text							= ResourceHelper.BtnChangeMgmt_TEXT;
				BtnChangeMgmt.ToolTipText					= ResourceHelper.BTN_CHANGEMGMT_TOOLTIP;
				BtnActivity.Text							= ResourceHelper.BtnActivity_TEXT;
				BtnActivity.ToolTipText						= ResourceHelper.BTN_ACTIVITY_TOOLTIP;
				BtnSearch.Text								= ResourceHelper.BtnSearch_TEXT;
				BtnSearch.ToolTipText						= ResourceHelper.BTN_SEARCH_TOOLTIP;
				BtnKeyRel.Text								= ResourceHelper.BtnKeyRel_TEXT;
				BtnKeyRel.ToolTipText						= ResourceHelper.BTN_KEYRELATION_TOOLTIP;
				BtnServiceRequest.Text						= ResourceHelper.BTN_SERVICEREQUEST_TEXT;
				BtnServiceRequest.ToolTipText				= ResourceHelper.BTN_SERVICEREQUEST_TOOLTIP;

				checkBox_Advice.Text = ResourceHelper.LBL_ADVICE;
				// In recommendation mode the link shows the recommendation caption and the label
				// listing the picked advices is hidden.
				if(SIManager.Instance.ShowRecommendationInfo)
				{
					linkLabel_Advice.Text						= ResourceHelper.LBL_RECOMMENDATION;
					label_Advices.Visible = false;
				}
				else
				{
					linkLabel_Advice.Text					= ResourceHelper.LBL_RECORDTAGS;
				}

				this.checkBox_markprivate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
				// Mark Private is usable only when the flags enable it and the user has
				// privatization rights.
				if (!m_Flags.EnablePrivate)
					checkBox_markprivate.Enabled = false;
				else
					checkBox_markprivate.Enabled = SIManager.Instance.HasPrivatizationRights;
				checkBox_markprivate.Text					    = ResourceHelper.LBL_FILE_MARK_PRIVATE;

				bool						blExposeCompress			= (m_UIOption & (int)eUIOption.SHOW_FILE_COMPRESS) == (int)eUIOption.SHOW_FILE_COMPRESS;
				bool						blExposeLink				= (m_UIOption & (int)eUIOption.SHOW_FILE_LINK) == (int)eUIOption.SHOW_FILE_LINK;
				
				// Three cases. With the zip flag, compression is checked, and its CheckedChanged
				// handler enables description and keyword. In linked-directory mode they are
				// enabled directly and compression is shown but locked. Otherwise both stay
				// disabled until compression is checked.
				if(m_Flags.MakeZip)
				{
					checkBox_makezip.Checked				= m_Flags.MakeZip;
					checkBox_makezip.Enabled				= true;
					textBox_subject_desc.Focus();
				}
				else if(_bLinkedDirectory)
				{
					comboBox_keyword.Enabled				= true;
					checkBox_makezip.Visible				= true;
					checkBox_makezip.Enabled				= false;
					textBox_subject_desc.Enabled			= true;
					textBox_subject_desc.Focus();
				}
				else
				{
					textBox_subject_desc.Enabled			= false;
					comboBox_keyword.Enabled				= false;
				}
				checkBox_linkonly.Checked					= m_Flags.LinkOnly;
				checkBox_linkonly.Enabled					= m_Flags.EnableLinkOnly;
				textBox_subject_desc.BackColor				= Constants.SmartPostColor.SystemWindow;
				textBox_subject_desc.ForeColor				= Constants.SmartPostColor.SystemWindowText;
				textBox_subject_desc.BorderStyle			= System.Windows.Forms.BorderStyle.Fixed3D;
				label_subject.Text							= ResourceHelper.LBL_DESCRIPTION;
				// Assigned before TextChanged is hooked, so a SubjectDesc set by the caller counts
				// as text from load and is cleared by the first change to the file list.
				textBox_subject_desc.Text					= m_Subject_Desc;
				label_keyword.Text							= ResourceHelper.LBL_KEYWORD;
				label_category.Text							= ResourceHelper.LBL_CATEGORY;
				BtnAddFile.Text								= ResourceHelper.BTN_ADDFILES_TEXT;
				BtnAddFile.ToolTipText						= ResourceHelper.BTN_ADDFILES_TOOLTIP;
				BtnRemoveFile.Text							= ResourceHelper.BTN_REMOVEFILE_TXT;
				BtnRemoveFile.ToolTipText					= ResourceHelper.BTN_REMOVEFILE_TOOLTIP;
				if(_bLinkedDirectory)
					groupBox_AlreadyPosted.Text = ResourceHelper.LBL_TEXT_SELECTEDFOLDER;
				else 
					groupBox_AlreadyPosted.Text = ResourceHelper.LBL_TEXT_SELECTEDFILES;
				PopulateCategoryInList();
				PopulateKeywordInList();
				listView_Contacts.HideSelection				= false;

				// The advice controls appear only when the SmartPadIsDolAdvice column is exposed,
				// the user has HasDolLicense and the form is not in linked-directory mode;
				// otherwise they are hidden, disabled and unchecked.
				if(SIManager.Instance.IsColumnExposed(Constants.CatalogSearch.CatalogSmartpad,"SmartPadIsDolAdvice")
					&& SIManager.Instance.HasDolLicense && !_bLinkedDirectory)
				{
					Point p = linkLabel_Advice.Location;
					// When HideAdvicechkbox hides the checkbox, the link moves into its place and
					// is enabled at once, and the label widens by the checkbox width and moves to
					// the link's old spot. While the checkbox is visible, the link stays disabled
					// until it is ticked.
					checkBox_Advice.Visible = !SIManager.Instance.HideAdvicechkbox;
					if(!checkBox_Advice.Visible)
						linkLabel_Advice.Location = new Point(checkBox_Advice.Location.X-5,checkBox_Advice.Location.Y);
					linkLabel_Advice.Enabled = !checkBox_Advice.Visible;
					if(!checkBox_Advice.Visible)
					{
						label_Advices.Width = label_Advices.Width + checkBox_Advice.Width;
						label_Advices.Location = p;
					}
				}
				else
				{
					checkBox_Advice.Visible = false;
					checkBox_Advice.Enabled = false;
					checkBox_Advice.Checked = false;
					linkLabel_Advice.Enabled = false;
					linkLabel_Advice.Visible = false;
					label_Advices.Visible = false;
				}

				// A link caption longer than 12 characters moves the advice label 25 pixels right
				// and makes it 25 pixels narrower.
				if(linkLabel_Advice.Text.Length > 12)
				{
					int wsss = label_Advices.Width - 25;
					label_Advices.Size = new Size(wsss,label_Advices.Height);
					label_Advices.Location = new Point(label_Advices.Location.X+25,label_Advices.Location.Y);
				}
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
				// Each module button is shown when the user holds its license and the matching
				// SUPPRESS bit is clear in m_UIOption. For example, SUPPRESS_PCM hides the PCM
				// button even with a PCM license.
				bool				bPCMLicExposed					= SIManager.Instance.GetUserLicenses(Constants.Licenses.PCM);
				bool				bPolicyLicExposed				= SIManager.Instance.GetUserLicenses(Constants.Licenses.POLICY);
				bool				bInvestLicExposed				= SIManager.Instance.GetUserLicenses(Constants.Licenses.INVESTMENT);
				bool				bAccountMasterLicExposed		= SIManager.Instance.GetUserLicenses(Constants.Licenses.INVESTMENT);
				bool				bOppLicExposed					= SIManager.Instance.GetUserLicenses(Constants.Licenses.OPPORTUNITY);
				
				BtnPCM.Visible										= bPCMLicExposed && !((m_UIOption & (int)eUIOption.SUPPRESS_PCM) == (int)eUIOption.SUPPRESS_PCM);
				BtnPolicy.Visible									= bPolicyLicExposed && !((m_UIOption & (int)eUIOption.SUPPRESS_POLICY) == (int)eUIOption.SUPPRESS_POLICY);
				BtnAcctMaster.Visible								= bAccountMasterLicExposed && !((m_UIOption & (int)eUIOption.SUPPRESS_ACCOUNTMASTER) == (int)eUIOption.SUPPRESS_ACCOUNTMASTER);
				BtnInvestment.Visible								= bInvestLicExposed && !((m_UIOption & (int)eUIOption.SUPPRESS_INVESTMENT) == (int)eUIOption.SUPPRESS_INVESTMENT);
				BtnOpportunity.Visible								= bOppLicExposed && !((m_UIOption & (int)eUIOption.SUPPRESS_OPPORTUNITY) == (int)eUIOption.SUPPRESS_OPPORTUNITY);
				// Change management and service request buttons follow user rights only, with no
				// suppress bit.
				bool				bChangeMgmtLicExposed			= SIManager.Instance.HasChangeMgmtRight;
				bool				bServiceRequestLicExposed		= SIManager.Instance.HasServiceRequestRight;
				BtnChangeMgmt.Visible								= bChangeMgmtLicExposed;
				BtnServiceRequest.Visible							= bServiceRequestLicExposed;

				// The file toolbar panel, compression and link-only checkboxes are shown only when
				// their SHOW bits are set.
				panel_alreadyposted.Visible							= (m_UIOption & (int)eUIOption.SHOW_FILE_DRAG) == (int)eUIOption.SHOW_FILE_DRAG;
				checkBox_makezip.Visible							= (m_UIOption & (int)eUIOption.SHOW_FILE_COMPRESS) == (int)eUIOption.SHOW_FILE_COMPRESS;
				checkBox_linkonly.Visible							= (m_UIOption & (int)eUIOption.SHOW_FILE_LINK) == (int)eUIOption.SHOW_FILE_LINK;
				// In linked-directory mode link-only is forced on and locked, and the file toolbar
				// panel is hidden. The grid moves up into the panel's space and grows by the same
				// amount: with the grid at Y=40 and the panel at Y=16, the grid moves to 22 and
				// gains 18 pixels of height.
				if(_bLinkedDirectory)
				{
					//Adjusting for formoption depending on linkedWithDirectory
					checkBox_linkonly.Visible						= true;
					checkBox_linkonly.Checked						= true;
					checkBox_linkonly.Enabled						= false;
					panel_alreadyposted.Visible						= false;
					//Adjusting Listviews after making panel_alreadyposted invisible.
					Point			temppoint						= listView_alreadyposted.Location;
					listView_alreadyposted.Location					= new Point(listView_alreadyposted.Location.X,panel_alreadyposted.Location.Y + MARGIN_OFFSET*2);
					listView_alreadyposted.Size						= new System.Drawing.Size(listView_alreadyposted.Width,listView_alreadyposted.Height + temppoint.Y-listView_alreadyposted.Location.Y);
                }
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Method for making toolbar buttons enable/disable, called by
		/// selectionchanged event of listview
		/// </summary>
		private void UpdateToolbarBtnsState(bool bMain)
		{
			try
			{
				// Contact toolbar buttons are enabled only when the selected row carries a record,
				// so grey mail rows disable them. Remove File needs at least one selected file.
				if(bMain)
				{
					bool					bEnable					= listView_Contacts.SelectedItems.Count == 0 ? false : listView_Contacts.SelectedItems[0].Tag != null;
					BtnKeyRel.Enabled								= bEnable;
					BtnPCM.Enabled									= bEnable;
					BtnPolicy.Enabled								= bEnable ;
					BtnInvestment.Enabled							= bEnable;
					BtnOpportunity.Enabled							= bEnable;
					BtnAcctMaster.Enabled							= bEnable;
					BtnActivity.Enabled								= bEnable;
					BtnChangeMgmt.Enabled							= bEnable;
					BtnServiceRequest.Enabled						= bEnable;
				}
				else
				{
					bool					bEnable					= listView_alreadyposted.SelectedItems.Count == 0 ? false : true;
					BtnRemoveFile.Enabled							= bEnable;
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Method for making CheckAll and Uncheckall button
		/// </summary>
		private void UpdateCheckAllBtn()
		{
			try
			{
				// The button flips to untag-all when every row except the grey mail rows is
				// checked. For example, 5 rows with 2 grey and 3 checked give 5 - 2 = 3, so it
				// shows untag-all. With no rows it is disabled.
				bool					bChecked				= false;
				int						nTotalCount				= listView_Contacts.Items.Count;
				//Al contacts count = m_SContactsSelected count + (mailcontacts count - mailcontactsIndexedInSO count)
				if(nTotalCount > 0 && nTotalCount - MailContactCount == listView_Contacts.CheckedItems.Count)
					bChecked						= true;
				BtnCheckAll.Enabled					= nTotalCount > 0;
				BtnCheckAll.Text					= bChecked == true ? ResourceHelper.BTN_TEXT_UNTAGALL : ResourceHelper.BTN_TEXT_TAGALL;
				BtnCheckAll.ToolTipText				= bChecked == true ? ResourceHelper.BTN_TOOLTIP_UNTAGALL : ResourceHelper.BTN_TOOLTIP_TAGALL;
				// A new Image is built from the chosen resource bitmap on every update.
				System.Drawing.Image	img			= Image.FromHbitmap(bChecked == true ? SmartPostResource.untagall.GetHbitmap() : SmartPostResource.tagall.GetHbitmap());
				BtnCheckAll.Image					= img;
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Resizing Controls on Screen for a dynamic Form-size
		/// </summary>
		private void ResizeForm()
		{
			try
			{
				// Splits the height between the bottom of the posting-details group and the
				// Post/Cancel panel into two halves. With point1.Y = 200 and point2.Y = 600,
				// point3.Y is 400; the contacts group gets 400 - 200 - 3 = 197 pixels, and the
				// file group starts at 403 with 600 - 400 - 3 = 197.
				if(!m_Flags.HideContactUI)
				{
					Point					point1					= new Point(groupBox_SubKeyword.Location.X, groupBox_SubKeyword.Location.Y + groupBox_SubKeyword.Height + MARGIN_OFFSET*2);
					Point					point2					= new Point(panel_Post_Cancel.Location.X , panel_Post_Cancel.Location.Y - MARGIN_OFFSET*2);
					Point					point3					= new Point(point1.X,point1.Y + ((point2.Y-point1.Y)/2));
					groupBox_SelectedContact.Location				= point1;
					groupBox_SelectedContact.Size					= new Size(groupBox_SelectedContact.Width,point3.Y-point1.Y-MARGIN_OFFSET);
					groupBox_AlreadyPosted.Location					= new Point(point3.X,point3.Y + MARGIN_OFFSET);
					groupBox_AlreadyPosted.Size						= new Size(groupBox_AlreadyPosted.Width,point2.Y-point3.Y-MARGIN_OFFSET);
					bool					blExposeDrag			= (m_UIOption & (int)eUIOption.SHOW_FILE_DRAG) == (int)eUIOption.SHOW_FILE_DRAG;
					// Without the drag option, the file grid is moved up to 6 pixels below the
					// panel's top. Its height grows by the distance moved, which is zero on later
					// resizes once it already sits there, so repeated calls do not keep stretching
					// it.
					if(!blExposeDrag)
					{
						Point					listviewpoint		= listView_alreadyposted.Location;
						listView_alreadyposted.Location				= new Point(listView_alreadyposted.Location.X,panel_alreadyposted.Location.Y + MARGIN_OFFSET*2);
						listView_alreadyposted.Size					= new System.Drawing.Size(listView_alreadyposted.Width,listView_alreadyposted.Height + listviewpoint.Y-listView_alreadyposted.Location.Y);
					}
				}
				else
				{
					// With the contact UI hidden, the file group moves up to (int)(1.5 * 3) = 4
					// pixels below the posting-details group. Exceptions in this method are
					// swallowed without logging.
					groupBox_SelectedContact.Visible				= false;
					groupBox_AlreadyPosted.Location					= new Point(groupBox_SelectedContact.Location.X,groupBox_SubKeyword.Location.Y + groupBox_SubKeyword.Height + (int) (1.5*MARGIN_OFFSET));
					groupBox_AlreadyPosted.Size						= new Size(groupBox_AlreadyPosted.Width,panel_Post_Cancel.Location.Y-groupBox_SelectedContact.Location.Y);
				}
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Return index of the list if all files are unique , otherwise -1 to push it to the list.
		/// </summary>
		/// <param name="listview">ListView which needs to be check</param>
		/// <param name="oRecord">For which duplicates needs to be check</param>
		/// <returns></returns>
		private int IsExistInList(ListView listview,SmartObject oRecord)
		{
			// Returns the index of the first row whose Tag record has the same Id, or -1 when none
			// matches or oRecord is null. Rows without a Tag are skipped.
			int					nReturn		= -1;
			try
			{
				if(SmartObject.IsNull(oRecord))
					return nReturn;
				int				nCount		= listview.Items.Count;
				for(int index = 0 ; index < nCount ; ++index)
				{
					SmartObject oObject		= (SmartObject) listview.Items[index].Tag;
					if(!SmartObject.IsNull(oObject))
					{
						if(oObject.Id == oRecord.Id)
						{
							nReturn			= listview.Items[index].Index;
							break;
						}
					}
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
			return nReturn;
		}

		/// <summary>
		/// Function to accomodate description for single file only
		/// </summary>
		private void SetDescriptionField(bool bOnload)
		{
			try
			{
				// At load (true), Tag is set true, and when exactly one file is listed its
				// description attribute prefills the box if non-empty. Later calls clear the box
				// only while Tag is still true; changing the text to empty raises TextChanged,
				// which sets Tag false, so that clearing happens only once.
				if(bOnload)
				{
					textBox_subject_desc.Tag = true;
					if(listView_alreadyposted.Items.Count == 1)
					{
						SmartObject	oFileObject = (SmartObject)listView_alreadyposted.Items[0].Tag;
						string		sComment = oFileObject.GetAttrValue(Constants.Attributes._FILESDESCRIPTION);
						if(!string.IsNullOrEmpty(sComment))
							textBox_subject_desc.Text = sComment;
					}
				}
				else if((bool)textBox_subject_desc.Tag)
					textBox_subject_desc.Text = string.Empty;
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		private void linkLabel_Advice_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Opens Form_RecordTags with the current picks and takes them back only on OK. The
			// Mark Private and label update below runs even after Cancel: any advice picked locks
			// Mark Private off, and none re-enables it.
			try
			{
				Form_RecordTags frm = new Form_RecordTags();
				frm.ShowRecommendationInfo = SIManager.Instance.ShowRecommendationInfo;
				frm.SelectedAdviceIds = _SelectedAdviceIds;
				frm.SelectedAdvices = _SelectedAdvices;
				frm.RecordTagNote = _RecordTagNote;
				frm.RecommendationDate = _RecommendationDate;
				frm.DisclosureDate = _DisclosureDate;
				if(frm.ShowDialog() == DialogResult.OK)
				{
					_SelectedAdviceIds = frm.SelectedAdviceIds;
					_SelectedAdvices = frm.SelectedAdvices;
					_RecordTagNote = frm.RecordTagNote;
					_RecommendationDate = frm.RecommendationDate;
					_DisclosureDate = frm.DisclosureDate;
				}

				if(_SelectedAdviceIds.Count > 0)
				{
					checkBox_markprivate.Checked = false;
					checkBox_markprivate.Enabled = false;
					label_Advices.Text = string.Join(", ", _SelectedAdvices.ToArray());
				}
				else
				{
					checkBox_markprivate.Enabled=true;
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
				// Checking advice turns Mark Private off and locks it. When the OBOUserId column
				// is exposed, it shows the read-only user box prefilled with the signed-in user
				// and sets m_OboUserId to that user's id. Unchecking clears the picks and that id
				// and re-enables Mark Private.
				if(checkBox_Advice.Checked)
				{
					linkLabel_Advice.Enabled = true;
					checkBox_markprivate.Checked = false;
					checkBox_markprivate.Enabled = false;
					if(SIManager.Instance.IsColumnExposed(Constants.CatalogSearch.CatalogImage,"OBOUserId"))
					{
						Link_OBO.Visible = true;
						textBox_OBOUserId.Visible = true;
						textBox_OBOUserId.ReadOnly = true;
						textBox_OBOUserId.Text = SIManager.Instance.UserFullName;
						m_OboUserId = SIManager.Instance.SOUserIdStr;
					}
					else
					{
						Link_OBO.Visible = false;
						textBox_OBOUserId.Visible = false;
						m_OboUserId = string.Empty;
					}
				}
				else
				{
					linkLabel_Advice.Enabled = false;
					_SelectedAdviceIds.Clear();
					label_Advices.Text = ResourceHelper.TXT_NONE;
					checkBox_markprivate.Enabled = true;
					Link_OBO.Visible = false;
					textBox_OBOUserId.Visible = false;
					m_OboUserId = string.Empty;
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
				// Mark Private and advice exclude each other. Checking private unchecks and locks
				// advice and clears its picks; unchecking private unlocks advice only when
				// HasDolLicense is true.
				if(checkBox_markprivate.Checked)
				{
					checkBox_Advice.Checked = false;
					checkBox_Advice.Enabled = false;
					_SelectedAdviceIds.Clear();
					m_OboUserId = string.Empty;
					label_Advices.Text = ResourceHelper.TXT_NONE;
					linkLabel_Advice.Enabled = false;
				}
				else
				{
					if(SIManager.Instance.HasDolLicense)
					{
						checkBox_Advice.Enabled = true;
						linkLabel_Advice.Enabled = true;
					}
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		private void checkBox_linkonly_CheckedChanged_1(object sender, EventArgs e)
		{
			try
			{
				// Link-only also unchecks and locks advice and clears its picks and user id;
				// unchecking link-only unlocks advice again.
				if(checkBox_linkonly.Checked)
				{
					checkBox_Advice.Enabled = false;
					checkBox_Advice.Checked = false;
					linkLabel_Advice.Enabled = false;
					_SelectedAdviceIds.Clear();
					m_OboUserId = string.Empty;
					label_Advices.Text = ResourceHelper.TXT_NONE;
				}
				else
				{
					checkBox_Advice.Enabled = true;
					linkLabel_Advice.Enabled = true;
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		private void Link_OBO_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// FormUsers.SelectedUser maps user id to display name. The first key becomes
				// m_OboUserId and its value is shown in the box.
				FormUsers frm = new FormUsers();
				if (frm.ShowDialog() == DialogResult.OK)
				{
					string value = frm.SelectedUser.Keys.FirstOrDefault();
					textBox_OBOUserId.Text = frm.SelectedUser[value];
					m_OboUserId = value;
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}
		#endregion

		#region SmartObject Dependant functions

		/// <summary>
		/// Cleaning resources...
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer's component container before the base form releases its
			// controls.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPostFile));
			this.groupBox_SubKeyword = new System.Windows.Forms.GroupBox();
			this.textBox_OBOUserId = new System.Windows.Forms.TextBox();
			this.Link_OBO = new System.Windows.Forms.LinkLabel();
			this.label_Advices = new System.Windows.Forms.Label();
			this.linkLabel_Advice = new System.Windows.Forms.LinkLabel();
			this.checkBox_Advice = new System.Windows.Forms.CheckBox();
			this.checkBox_sharedoc = new System.Windows.Forms.CheckBox();
			this.checkBox_linkonly = new System.Windows.Forms.CheckBox();
			this.checkBox_markprivate = new System.Windows.Forms.CheckBox();
			this.checkBox_makezip = new System.Windows.Forms.CheckBox();
			this.label_keyword = new System.Windows.Forms.Label();
			this.label_subject = new System.Windows.Forms.Label();
			this.textBox_subject_desc = new System.Windows.Forms.TextBox();
			this.label_category = new System.Windows.Forms.Label();
			this.comboBox_category = new System.Windows.Forms.ComboBox();
			this.comboBox_keyword = new System.Windows.Forms.ComboBox();
			this.groupBox_SelectedContact = new System.Windows.Forms.GroupBox();
			this.panel_maintoolbar = new System.Windows.Forms.Panel();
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
			this.BtnCheckAll = new System.Windows.Forms.ToolStripButton();
			this.listView_Contacts = new System.Windows.Forms.ListView();
			this.groupBox_AlreadyPosted = new System.Windows.Forms.GroupBox();
			this.panel_alreadyposted = new System.Windows.Forms.Panel();
			this.toolStrip_second = new System.Windows.Forms.ToolStrip();
			this.BtnRemoveFile = new System.Windows.Forms.ToolStripButton();
			this.BtnAddFile = new System.Windows.Forms.ToolStripButton();
			this.listView_alreadyposted = new ListViewEx();
			this.panel_Post_Cancel = new System.Windows.Forms.Panel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnPost = new System.Windows.Forms.Button();
			this.groupBox_SubKeyword.SuspendLayout();
			this.groupBox_SelectedContact.SuspendLayout();
			this.panel_maintoolbar.SuspendLayout();
			this.toolStrip_main.SuspendLayout();
			this.groupBox_AlreadyPosted.SuspendLayout();
			this.panel_alreadyposted.SuspendLayout();
			this.toolStrip_second.SuspendLayout();
			this.panel_Post_Cancel.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox_SubKeyword
			// 
			resources.ApplyResources(this.groupBox_SubKeyword, "groupBox_SubKeyword");
			this.groupBox_SubKeyword.Controls.Add(this.textBox_OBOUserId);
			this.groupBox_SubKeyword.Controls.Add(this.Link_OBO);
			this.groupBox_SubKeyword.Controls.Add(this.label_Advices);
			this.groupBox_SubKeyword.Controls.Add(this.linkLabel_Advice);
			this.groupBox_SubKeyword.Controls.Add(this.checkBox_Advice);
			this.groupBox_SubKeyword.Controls.Add(this.checkBox_sharedoc);
			this.groupBox_SubKeyword.Controls.Add(this.checkBox_linkonly);
			this.groupBox_SubKeyword.Controls.Add(this.checkBox_markprivate);
			this.groupBox_SubKeyword.Controls.Add(this.checkBox_makezip);
			this.groupBox_SubKeyword.Controls.Add(this.label_keyword);
			this.groupBox_SubKeyword.Controls.Add(this.label_subject);
			this.groupBox_SubKeyword.Controls.Add(this.textBox_subject_desc);
			this.groupBox_SubKeyword.Controls.Add(this.label_category);
			this.groupBox_SubKeyword.Controls.Add(this.comboBox_category);
			this.groupBox_SubKeyword.Controls.Add(this.comboBox_keyword);
			this.groupBox_SubKeyword.Name = "groupBox_SubKeyword";
			this.groupBox_SubKeyword.TabStop = false;
			// 
			// textBox_OBOUserId
			// 
			resources.ApplyResources(this.textBox_OBOUserId, "textBox_OBOUserId");
			this.textBox_OBOUserId.Name = "textBox_OBOUserId";
			this.textBox_OBOUserId.ReadOnly = true;
			// 
			// Link_OBO
			// 
			resources.ApplyResources(this.Link_OBO, "Link_OBO");
			this.Link_OBO.Name = "Link_OBO";
			this.Link_OBO.TabStop = true;
			this.Link_OBO.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Link_OBO_LinkClicked);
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
			// checkBox_sharedoc
			// 
			resources.ApplyResources(this.checkBox_sharedoc, "checkBox_sharedoc");
			this.checkBox_sharedoc.Name = "checkBox_sharedoc";
			this.checkBox_sharedoc.UseVisualStyleBackColor = true;
			// 
			// checkBox_linkonly
			// 
			resources.ApplyResources(this.checkBox_linkonly, "checkBox_linkonly");
			this.checkBox_linkonly.Name = "checkBox_linkonly";
			this.checkBox_linkonly.UseVisualStyleBackColor = true;
			this.checkBox_linkonly.CheckedChanged += new System.EventHandler(this.checkBox_linkonly_CheckedChanged_1);
			this.checkBox_linkonly.Click += new System.EventHandler(this.checkBox_linkonly_CheckedChanged);
			// 
			// checkBox_markprivate
			// 
			resources.ApplyResources(this.checkBox_markprivate, "checkBox_markprivate");
			this.checkBox_markprivate.Name = "checkBox_markprivate";
			this.checkBox_markprivate.UseVisualStyleBackColor = true;
			this.checkBox_markprivate.CheckedChanged += new System.EventHandler(this.checkBox_markprivate_CheckedChanged);
			// 
			// checkBox_makezip
			// 
			resources.ApplyResources(this.checkBox_makezip, "checkBox_makezip");
			this.checkBox_makezip.Name = "checkBox_makezip";
			this.checkBox_makezip.UseVisualStyleBackColor = true;
			this.checkBox_makezip.CheckedChanged += new System.EventHandler(this.checkBox_makezip_CheckedChanged);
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
			// 
			// label_category
			// 
			resources.ApplyResources(this.label_category, "label_category");
			this.label_category.Name = "label_category";
			// 
			// comboBox_category
			// 
			resources.ApplyResources(this.comboBox_category, "comboBox_category");
			this.comboBox_category.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_category.FormattingEnabled = true;
			this.comboBox_category.Name = "comboBox_category";
			this.comboBox_category.Sorted = true;
			// 
			// comboBox_keyword
			// 
			resources.ApplyResources(this.comboBox_keyword, "comboBox_keyword");
			this.comboBox_keyword.FormattingEnabled = true;
			this.comboBox_keyword.Name = "comboBox_keyword";
			this.comboBox_keyword.Sorted = true;
			// 
			// groupBox_SelectedContact
			// 
			resources.ApplyResources(this.groupBox_SelectedContact, "groupBox_SelectedContact");
			this.groupBox_SelectedContact.Controls.Add(this.panel_maintoolbar);
			this.groupBox_SelectedContact.Controls.Add(this.listView_Contacts);
			this.groupBox_SelectedContact.Name = "groupBox_SelectedContact";
			this.groupBox_SelectedContact.TabStop = false;
			// 
			// panel_maintoolbar
			// 
			resources.ApplyResources(this.panel_maintoolbar, "panel_maintoolbar");
			this.panel_maintoolbar.Controls.Add(this.toolStrip_main);
			this.panel_maintoolbar.Name = "panel_maintoolbar";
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
            this.BtnCheckAll});
			this.toolStrip_main.Name = "toolStrip_main";
			// 
			// BtnSearch
			// 
			this.BtnSearch.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.BtnSearch, "BtnSearch");
			this.BtnSearch.Image = global::Tortaza.SmartOffice.Client.SmartPost.SmartPostResource.search;
			this.BtnSearch.Name = "BtnSearch";
			this.BtnSearch.Click += new System.EventHandler(this.BtnSearch_Click);
			// 
			// BtnKeyRel
			// 
			this.BtnKeyRel.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.BtnKeyRel, "BtnKeyRel");
			this.BtnKeyRel.Image = global::Tortaza.SmartOffice.Client.SmartPost.SmartPostResource.KeyRel;
			this.BtnKeyRel.Name = "BtnKeyRel";
			this.BtnKeyRel.Click += new System.EventHandler(this.BtnKeyRel_Click);
			// 
			// BtnActivity
			// 
			resources.ApplyResources(this.BtnActivity, "BtnActivity");
			this.BtnActivity.Image = global::Tortaza.SmartOffice.Client.SmartPost.SmartPostResource.search;
			this.BtnActivity.Name = "BtnActivity";
			this.BtnActivity.Click += new System.EventHandler(this.BtnActivity_Click);
			// 
			// BtnPolicy
			// 
			resources.ApplyResources(this.BtnPolicy, "BtnPolicy");
			this.BtnPolicy.Image = global::Tortaza.SmartOffice.Client.SmartPost.SmartPostResource.policy;
			this.BtnPolicy.Name = "BtnPolicy";
			this.BtnPolicy.Click += new System.EventHandler(this.BtnPolicy_Click);
			// 
			// BtnPCM
			// 
			this.BtnPCM.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.BtnPCM, "BtnPCM");
			this.BtnPCM.Image = global::Tortaza.SmartOffice.Client.SmartPost.SmartPostResource.newbus;
			this.BtnPCM.Name = "BtnPCM";
			this.BtnPCM.Click += new System.EventHandler(this.BtnPCM_Click);
			// 
			// BtnInvestment
			// 
			resources.ApplyResources(this.BtnInvestment, "BtnInvestment");
			this.BtnInvestment.Image = global::Tortaza.SmartOffice.Client.SmartPost.SmartPostResource.invest;
			this.BtnInvestment.Name = "BtnInvestment";
			this.BtnInvestment.Click += new System.EventHandler(this.BtnInvestment_Click);
			// 
			// BtnOpportunity
			// 
			resources.ApplyResources(this.BtnOpportunity, "BtnOpportunity");
			this.BtnOpportunity.Image = global::Tortaza.SmartOffice.Client.SmartPost.SmartPostResource.opportunity;
			this.BtnOpportunity.Name = "BtnOpportunity";
			this.BtnOpportunity.Click += new System.EventHandler(this.BtnOpportunity_Click);
			// 
			// BtnAcctMaster
			// 
			resources.ApplyResources(this.BtnAcctMaster, "BtnAcctMaster");
			this.BtnAcctMaster.Image = global::Tortaza.SmartOffice.Client.SmartPost.SmartPostResource.accounts;
			this.BtnAcctMaster.Name = "BtnAcctMaster";
			this.BtnAcctMaster.Click += new System.EventHandler(this.BtnAcctMaster_Click);
			// 
			// BtnChangeMgmt
			// 
			resources.ApplyResources(this.BtnChangeMgmt, "BtnChangeMgmt");
			this.BtnChangeMgmt.Name = "BtnChangeMgmt";
			this.BtnChangeMgmt.Click += new System.EventHandler(this.BtnChangeMgmt_Click);
			// 
			// BtnServiceRequest
			// 
			resources.ApplyResources(this.BtnServiceRequest, "BtnServiceRequest");
			this.BtnServiceRequest.Name = "BtnServiceRequest";
			this.BtnServiceRequest.Click += new System.EventHandler(this.BtnServiceRequest_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
			// 
			// BtnCheckAll
			// 
			this.BtnCheckAll.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.BtnCheckAll, "BtnCheckAll");
			this.BtnCheckAll.Image = global::Tortaza.SmartOffice.Client.SmartPost.SmartPostResource.tagall;
			this.BtnCheckAll.Name = "BtnCheckAll";
			this.BtnCheckAll.Click += new System.EventHandler(this.BtnCheckAll_Click);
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
			this.listView_Contacts.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listView_Contacts_MouseClick);
			// 
			// groupBox_AlreadyPosted
			// 
			resources.ApplyResources(this.groupBox_AlreadyPosted, "groupBox_AlreadyPosted");
			this.groupBox_AlreadyPosted.Controls.Add(this.panel_alreadyposted);
			this.groupBox_AlreadyPosted.Controls.Add(this.listView_alreadyposted);
			this.groupBox_AlreadyPosted.Name = "groupBox_AlreadyPosted";
			this.groupBox_AlreadyPosted.TabStop = false;
			// 
			// panel_alreadyposted
			// 
			resources.ApplyResources(this.panel_alreadyposted, "panel_alreadyposted");
			this.panel_alreadyposted.Controls.Add(this.toolStrip_second);
			this.panel_alreadyposted.Name = "panel_alreadyposted";
			// 
			// toolStrip_second
			// 
			this.toolStrip_second.AllowMerge = false;
			resources.ApplyResources(this.toolStrip_second, "toolStrip_second");
			this.toolStrip_second.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip_second.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnRemoveFile,
            this.BtnAddFile});
			this.toolStrip_second.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.toolStrip_second.Name = "toolStrip_second";
			// 
			// BtnRemoveFile
			// 
			this.BtnRemoveFile.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			resources.ApplyResources(this.BtnRemoveFile, "BtnRemoveFile");
			this.BtnRemoveFile.Image = global::Tortaza.SmartOffice.Client.SmartPost.SmartPostResource.delete;
			this.BtnRemoveFile.Name = "BtnRemoveFile";
			this.BtnRemoveFile.Click += new System.EventHandler(this.BtnRemoveFile_Click);
			// 
			// BtnAddFile
			// 
			this.BtnAddFile.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			resources.ApplyResources(this.BtnAddFile, "BtnAddFile");
			this.BtnAddFile.Image = global::Tortaza.SmartOffice.Client.SmartPost.SmartPostResource.add;
			this.BtnAddFile.Name = "BtnAddFile";
			this.BtnAddFile.Click += new System.EventHandler(this.BtnAddFile_Click);
			// 
			// listView_alreadyposted
			// 
			resources.ApplyResources(this.listView_alreadyposted, "listView_alreadyposted");
			this.listView_alreadyposted.FullRowSelect = true;
			this.listView_alreadyposted.GridLines = true;
			this.listView_alreadyposted.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listView_alreadyposted.HideSelection = false;
			this.listView_alreadyposted.Name = "listView_alreadyposted";
			this.listView_alreadyposted.ShowItemToolTips = true;
			this.listView_alreadyposted.UseCompatibleStateImageBehavior = false;
			this.listView_alreadyposted.View = System.Windows.Forms.View.Details;
			this.listView_alreadyposted.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView_alreadyposted_ColumnClick);
			this.listView_alreadyposted.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.listView_alreadyposted_ColumnWidthChanging);
			this.listView_alreadyposted.SelectedIndexChanged += new System.EventHandler(this.listView_alreadyposted_SelectedIndexChanged);
			this.listView_alreadyposted.DoubleClick += new System.EventHandler(this.listView_alreadyposted_DoubleClick);
			this.listView_alreadyposted.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listView_AlreadyPosted_MouseClick);
			this.listView_alreadyposted.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listView_alreadyposted_MouseDown);
			// 
			// panel_Post_Cancel
			// 
			resources.ApplyResources(this.panel_Post_Cancel, "panel_Post_Cancel");
			this.panel_Post_Cancel.Controls.Add(this.btnCancel);
			this.panel_Post_Cancel.Controls.Add(this.btnPost);
			this.panel_Post_Cancel.Name = "panel_Post_Cancel";
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnPost
			// 
			resources.ApplyResources(this.btnPost, "btnPost");
			this.btnPost.Name = "btnPost";
			this.btnPost.UseVisualStyleBackColor = true;
			this.btnPost.Click += new System.EventHandler(this.btnPost_Click);
			// 
			// FormPostFile
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.groupBox_AlreadyPosted);
			this.Controls.Add(this.panel_Post_Cancel);
			this.Controls.Add(this.groupBox_SelectedContact);
			this.Controls.Add(this.groupBox_SubKeyword);
			this.Name = "FormPostFile";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Load += new System.EventHandler(this.FormContacts_LoadEvent);
			this.SizeChanged += new System.EventHandler(this.FormContacts_SizeChangedEvent);
			this.groupBox_SubKeyword.ResumeLayout(false);
			this.groupBox_SubKeyword.PerformLayout();
			this.groupBox_SelectedContact.ResumeLayout(false);
			this.panel_maintoolbar.ResumeLayout(false);
			this.toolStrip_main.ResumeLayout(false);
			this.toolStrip_main.PerformLayout();
			this.groupBox_AlreadyPosted.ResumeLayout(false);
			this.panel_alreadyposted.ResumeLayout(false);
			this.panel_alreadyposted.PerformLayout();
			this.toolStrip_second.ResumeLayout(false);
			this.toolStrip_second.PerformLayout();
			this.panel_Post_Cancel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Utility Methods

		/// <summary>
		/// Checks whther the user is connceted to server.
		/// </summary>
		/// <returns></returns>
		private bool CheckServer()
		{
			// Each toolbar handler and Post call this first; without a live session it ends any
			// progress bar, asks the user to log in and returns false.
			bool			bAuthenticate			= SIManager.Instance.CheckSession;
			if(!bAuthenticate)
			{
				ProgressBar.End();
				EzMessageBox.ShowMessage(Handle,ResourceHelper.MSG_LOGINTOSO,string.Empty,ConfigManager.Instance.AppName);
			}
			return bAuthenticate;
		}

		private SmartObjectArray SearchKeyRels(SmartObject oContactRecord)
		{
			// Returns the parsed key-relation records for one contact, or null when the request or
			// parsing throws; callers check SIManager.IsResponseStatusOK for server errors.
			SmartObjectArray		oKeyRels				= null;
			try
			{
				#region Search KeyRelations

				SIManager				oSIManager				= SIManager.Instance;
				ConfigManager			oConfigManager			= ConfigManager.Instance;
				
				string					mC_BusInd				= oContactRecord.GetAttrValue(Constants.Attributes.CONTACTTYPE);
				// A CONTACTTYPE of "1" makes bIsIndividuals false and uses the KeyRelSearchIndv
				// template filtered on PropContactID. Any other value, empty included, uses
				// KeyRelSearchBusiness filtered on PropBusinessID. The contact's Id is the filter
				// value in both cases.
				bool					bIsIndividuals			= mC_BusInd.Equals("1") ? false:true;
				string					SearchCol				= bIsIndividuals ? Constants.KeyRelSearch.PropBusinessID : Constants.KeyRelSearch.PropContactID;
				
				//Search the contacts including the searched condition
				XmlNode					xmlSearchNode			= oSIManager.LoadXMLTemplate(bIsIndividuals?Constants.SIRequestXMLIds.KeyRelSearchBusiness : Constants.SIRequestXMLIds.KeyRelSearchIndv);

				//Added the Search expression in the xml
				oSIManager.SetNodeValue(xmlSearchNode,Constants.KeyRelSearch.ExprPropCol,SearchCol);
				oSIManager.SetNodeValue(xmlSearchNode,Constants.KeyRelSearch.ExprValue,oContactRecord.Id);
                //Get the contacts from server
                ProgressBar.Start(ResourceHelper.MSG_PROGRESS_SEARCH_KEYREL,this);
                string xmlResult = oSIManager.SendRequestXML(xmlSearchNode.OuterXml);
                string sResult = xmlResult;

                //Parse & store it in an array of SmartObject
                oKeyRels = oSIManager.ParseResponse2(sResult, bIsIndividuals ? oConfigManager.GetResponseTemplate("KEYRELSEARCH_BUSINESS") : oConfigManager.GetResponseTemplate("KEYRELSEARCH_INDV"));
                ProgressBar.End();
				#endregion
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
			return oKeyRels;
		}

		/// <summary>
		/// This methos throws the records that has been searched for contact
		/// earlier but removed after search like SiteRoot etc...
		/// </summary>
		/// <param name="oPrevious">Searched contacts</param>
		/// <param name="oCurrent">Contacts after search</param>
		/// <returns>Contacts that are removed in the next search</returns>
		private SmartObjectArray GetRemovedRecords(SmartObjectArray oPrevious, SmartObjectArray oCurrent)
		{
			// Returns the records of oPrevious whose Id is absent from oCurrent, in their original
			// order. With previous A, B, C and current B, the result is A, C.
			SmartObjectArray					oResult					= new SmartObjectArray();
			try
			{
				for(int index = 0; index < oPrevious.Count; index++)
				{
					//Check for presence of record
					string	sId			= oPrevious.GetAt(index).Id;
					SmartObject				oObject					= oCurrent.GetById(sId);
					if(SmartObject.IsNull(oObject))
						oResult.Add(oPrevious.GetAt(index));
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
			return oResult;
		}

		/// <summary>
		/// Performse Keyrel based on current selected contact and adds it to
		/// the listview (above existing contacts if any.
		/// </summary>
		private void ProcessKeyRel()
		{
			// Searches the selected contact's key relationships, preselects those already checked
			// in the grid, and lets the user choose. Results the user dropped are removed from the
			// grid, the chosen ones are added highlighted, and the row that started the search is
			// refreshed.
			SIManager				oSIManager				= SIManager.Instance;
			try
			{
				if(listView_Contacts.SelectedItems.Count == 0)
				{
					ProgressBar.End();
					//Show message
					EzMessageBox.ShowMessage(Handle,ResourceHelper.MSG_NOSELCONTACTS,string.Empty,ConfigManager.Instance.AppName);
					return;
				}
				ListViewItem			listitem				= listView_Contacts.SelectedItems[0];
				SmartObject				oContactRecord			= (SmartObject)listitem.Tag;
				if(SmartObject.IsNull(oContactRecord))
					return;
				//Search the keyrels of current contacts and obtain resultset
				SmartObjectArray		oSOKeyRels				= SearchKeyRels(oContactRecord);
				//Check whether connection error has occured?
				if(!oSIManager.IsResponseStatusOK)
				{
					ProgressBar.End();
					//Show message
					EzMessageBox.ShowMessage(Handle,oSIManager.GetLastErrorMessage(),string.Empty,ConfigManager.Instance.AppName);
					return;
				}
				//Check for existence of keyrelation
				if(SmartObjectArray.IsNullOrEmpty(oSOKeyRels))
				{
					ProgressBar.End();
					//Show message
					EzMessageBox.ShowMessage(Handle,ResourceHelper.MSG_KEYREL_NOKERALTIONS,string.Empty,ConfigManager.Instance.AppName);
					return;
				}
				// Key-relation results already checked in the grid arrive preselected in the
				// chooser.
				string[]				oCheckedIds				= UIManager.GetCheckedRecordIds(listView_Contacts);
				SetSelectedStatus(oCheckedIds,oSOKeyRels);
				UIManager.SetItemState(ref oSOKeyRels,ref m_UnSelectedContacts,ref listView_Contacts);
				//Display the same with existing contacts!
				SmartObjectArray		oResultArray			= oSOKeyRels;
				string					oBusinessIndv			= oContactRecord.GetAttrValue(Constants.Attributes.CONTACTTYPE);
				// Uses the same test as SearchKeyRels: a type other than "1" uses the KeyRel_Bus
				// layout, and "1" uses KeyRel_Indv.
				bool					bIsIndividuals			= oBusinessIndv.Equals("1") ? false:true;
				//We should show only what user has types, not what has been there by default.
				oResultArray								= ShowSOContacts(oResultArray,bIsIndividuals ? m_SSInfoKeyRel_Bus : m_SSInfoKeyRel_Indv);
				//If user cancelled return early!
				if(oResultArray == null) return;
				//Get the removed recordsS
				SmartObjectArray		oRemovedRecords			= GetRemovedRecords(oSOKeyRels,oResultArray);
				for(int i = 0 ;i < oRemovedRecords.Count; i++)
				{
					//Get the record which needs to be removed!
					int nIndex										= UIManager.GetRecordIndex(listView_Contacts,oRemovedRecords.GetAt(i));
					if(nIndex < 0) 
						continue;
					UIManager.DeleteAt(listView_Contacts,nIndex);
				}
				//And reinit the listview
				InitContacts(oResultArray,listView_Contacts,m_SSInfoContacts,true);
				//And update the listview item that initiated the search!
				UpdateList(oContactRecord,listView_Contacts,m_SSInfoContacts);
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Sets the state of keyrel == 1, if identified as selected
		/// </summary>
		/// <param name="oSelectedKeyrel">Record whose keyrel needs to be identified</param>
		/// <param name="oSOKeyRelations">Resultset of keyrels</param>
		private void UpdateKeyRelSelectedStatus(SmartObject oSelectedKeyrel,
														SmartObject oSOKeyRelations)
		{
			// Marks each child of oSOKeyRelations as selected when oSelectedKeyrel holds a child
			// with the same Id; it never clears a selection.
			try
			{
				int						nRows					= oSOKeyRelations.ObjectCount;
				//Iterate through and initialize list
				for(int index = 0; index < nRows; index++)
				{
					
					//We sure need row for this date :)
					SmartObject			oSOkeyrel				= oSOKeyRelations.GetObjectAt(index);
					if(! SmartObject.IsNull(oSelectedKeyrel.GetObject(oSOkeyrel.Id)))
						oSOkeyrel.IsSelected					= true;
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
        /// This methods search for various modules linked, with the selected contacts
		/// and process the record contextmenu.
		/// </summary>
		/// <param name="nModule">Module which has been selected</param>
		/// <returns>bool</returns>
		private	bool ProcessLinkedWith(int nModule)
		{
			// Fetches the selected contact's records in one module, preselects those already
			// linked and shows them. The contact's link is then set from the user's choice. It
			// returns false only when the module search is empty and true on every other path,
			// including no selection, a row without a record, cancel and exceptions.
			SIManager				oSIManager				= SIManager.Instance;
			ConfigManager			oConfigManager			= ConfigManager.Instance;
			SmartObject				oCurrentRecord			= null;
			int						nSelection				= listView_Contacts.SelectedIndices.Count;
			try
			{
				//Check whether selection has been made
				if(nSelection == 0)
				{
					ProgressBar.End();
					//Show message and return
					EzMessageBox.ShowMessage(Handle,ResourceHelper.MSG_NOSELCONTACTS,string.Empty,ConfigManager.Instance.AppName);
					return true;
				}
				//Get the current contact
				int						nRow					= listView_Contacts.SelectedIndices[0];
				oCurrentRecord									= (SmartObject)listView_Contacts.Items[nRow].Tag;
				if(SmartObject.IsNull(oCurrentRecord)) return true;
				//Search the module records
				SmartObjectArray		oModules				= m_Module.GetModuleRecordsForContact(nModule,oCurrentRecord);
				if(SmartObjectArray.IsNullOrEmpty(oModules))
				{
					return false;
				}
				//Get linkedwith records...
				string					sLinkedWithIds			= oCurrentRecord.GetAttrValue(Constants.Attributes.LINKED_WITH);
				// LINKED_WITH is read as a ';'-separated id list with empty entries dropped:
				// "12;;34" gives ["12", "34"], which are preselected.
				string[]				oLinkedWith				= sLinkedWithIds.Split(new char[]{';'},StringSplitOptions.RemoveEmptyEntries);
				SetSelectedStatus(oLinkedWith,oModules);

				// Change-management status and resolution codes, and service-request status and
				// severity codes, are turned into display text through m_ChangeMgmt before the
				// chooser opens.
				if(nModule == (int)eModule.CHANGEMGMT)
				{
					for(int i=0;i<oModules.Count;i++)
					{
						SmartObject	oRecord = oModules.GetAt(i);
						string sStatus = m_ChangeMgmt.GetBugStatus(oRecord.GetAttrValue(Constants.Attributes.STATUS));
						string sResolution = m_ChangeMgmt.GetResolution(oRecord.GetAttrValue(Constants.Attributes.RESOLUTION));
						oRecord.SetAttrValue(Constants.Attributes.STATUS,sStatus);
						oRecord.SetAttrValue(Constants.Attributes.RESOLUTION,sResolution);
					}
				}
				else if(nModule == (int)eModule.SERVICEREQUEST)
				{
					for(int j=0;j<oModules.Count;j++)
					{
						SmartObject	oRecord = oModules.GetAt(j);
						string sStatus = m_ChangeMgmt.GetServiceReqStatus(oRecord.GetAttrValue(Constants.Attributes.STATUS));
						string sSeverity = m_ChangeMgmt.GetServiceReqSeverity(oRecord.GetAttrValue(Constants.Attributes.SERVICEREQSEVERITY));
						oRecord.SetAttrValue(Constants.Attributes.STATUS,sStatus);
						oRecord.SetAttrValue(Constants.Attributes.SERVICEREQSEVERITY,sSeverity);
					}
				}

				//Show the records
				SmartObjectArray		oResult					= ShowSOContacts(oModules,m_Module.GetSSInfoForModule(nModule));
				//If user has cancelled, do nothing! ok now?...:)
				if(SmartObjectArray.IsNull(oResult)) return true;
				//Set the relevant Linked_with field, for making relation with in SO
				if(SmartObjectArray.IsNullOrEmpty(oResult))
				{
					//Reset it..
					oCurrentRecord.SetAttrValue(Constants.Attributes.LINKED_WITH,string.Empty);
					oCurrentRecord.SetAttrValue(Constants.Attributes._LINKEDWITH,string.Empty);
				}
				else
				{
					string				sID					= oResult.GetAt(0).Id;
					if(!string.IsNullOrEmpty(sID))
					{
						string	sDisplayText		= m_Module.GetLinkedWithDisplayText(nModule,oResult.GetAt(0));
						//set information
						oCurrentRecord.SetAttrValue(Constants.Attributes.LINKED_WITH,sID);
						oCurrentRecord.SetAttrValue(Constants.Attributes._LINKEDWITH,sDisplayText);
					}
					else
					{
						oCurrentRecord.SetAttrValue(Constants.Attributes.LINKED_WITH,string.Empty);
						oCurrentRecord.SetAttrValue(Constants.Attributes._LINKEDWITH,string.Empty);
					}
				}
				//Reset the listview...?
				UpdateList(oCurrentRecord,listView_Contacts,m_SSInfoContacts);
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
			return true;
		}

		/// <summary>
		/// Performs activity search based on passed search condition and displays result in listview
		/// </summary>
		private	bool ProcessLinkedActivity()
		{
			// Works like ProcessLinkedWith for the ACTIVITYPAL module, with m_ActSearchCondition
			// as an extra filter. Before showing the activities, it reformats their dates and
			// swaps each type value for its key from ActivityTypeMap.
			int						nModule					= (int)eModule.ACTIVITYPAL;
			SIManager				oSIManager				= SIManager.Instance;
			ConfigManager			oConfigManager			= ConfigManager.Instance;
			SmartObject				oCurrentRecord			= null;
			int						nSelection				= listView_Contacts.SelectedIndices.Count;
			try
			{
				//Check whether selection has been made
				if(nSelection == 0)
				{
					ProgressBar.End();
					//Show message and return
					EzMessageBox.ShowMessage(Handle,ResourceHelper.MSG_NOSELCONTACTS,string.Empty,ConfigManager.Instance.AppName);
					return true;
				}
				//Get the current contact
				int						nRow					= listView_Contacts.SelectedIndices[0];
				oCurrentRecord									= (SmartObject)listView_Contacts.Items[nRow].Tag;
				if(SmartObject.IsNull(oCurrentRecord)) return true;
				//Search the activities
				SmartObjectArray		oActivities				= m_Module.GetModuleRecordsForContact(nModule,oCurrentRecord,m_ActSearchCondition);
				if(SmartObjectArray.IsNullOrEmpty(oActivities))	return false;
				Hashtable				oActivityTypes			= m_ActivityInfo.ActivityTypeMap;
				//Remap activity dates to Local time
				for(int nRecordCol = 0 ; nRecordCol < oActivities.Count; ++nRecordCol)
				{
					SmartObject			oRecord					= oActivities.GetAt(nRecordCol);
					string				sDate					= oRecord.GetAttrValue(Constants.Attributes.DATE);
					// DateTime.ToLocalTime treats a parsed value with unspecified kind as UTC.
					// All-day and to-do records are then formatted without a time part (false),
					// and the others with one (true).
					DateTime			dtD						= DateTime.Parse(sDate);
					dtD											= dtD.ToLocalTime();
					
					if(oRecord.GetAttrValue(Constants.Attributes.ALLDAYEVENT).Equals("1")
						|| oRecord.GetAttrValue(Constants.Attributes.TODO).Equals("1"))
						sDate									= SmartUtil.DateTimeString(dtD,false);
					else
						sDate									= SmartUtil.DateTimeString(dtD,true);

					oRecord.SetAttrValue(Constants.Attributes.DATE,sDate);
					
					string				sTypeId					= oRecord.GetAttrValue(Constants.Attributes.TYPE);
					// ActivityTypeMap is searched by value. The first key whose value equals the
					// record's TYPE replaces it, and a TYPE with no match is left as it is.
					foreach(string typeId in oActivityTypes.Keys)
					{
						if(sTypeId.Equals(oActivityTypes[typeId]))
						{
							oRecord.SetAttrValue(Constants.Attributes.TYPE,typeId);
							break;
						}
					}
				}
				//Get linkedwith records...
				string					sLinkedWithIds			= oCurrentRecord.GetAttrValue(Constants.Attributes.LINKED_WITH);
				string[]				oLinkedWith				= sLinkedWithIds.Split(new char[]{';'},StringSplitOptions.RemoveEmptyEntries);
				SetSelectedStatus(oLinkedWith,oActivities);
				//Show the records
				SmartObjectArray		oResult					= ShowSOContacts(oActivities,m_Module.GetSSInfoForModule(nModule));
				//If user has cancelled, do nothing!
				if(SmartObjectArray.IsNull(oResult)) return true;
				//Set the relevant Linked_with field, for making relation with in SO
				if(SmartObjectArray.IsNullOrEmpty(oResult))
				{
					oCurrentRecord.SetAttrValue(Constants.Attributes.LINKED_WITH,string.Empty);
					oCurrentRecord.SetAttrValue(Constants.Attributes._LINKEDWITH,string.Empty);
				}
				else
				{
					string				sID					= oResult.GetAt(0).Id;
					if(!string.IsNullOrEmpty(sID))
					{
						string	sDisplayText		= m_Module.GetLinkedWithDisplayText(nModule,oResult.GetAt(0));
						//set information
						oCurrentRecord.SetAttrValue(Constants.Attributes.LINKED_WITH,sID);
						oCurrentRecord.SetAttrValue(Constants.Attributes._LINKEDWITH,sDisplayText);
					}
					else
					{
						oCurrentRecord.SetAttrValue(Constants.Attributes.LINKED_WITH,string.Empty);
						oCurrentRecord.SetAttrValue(Constants.Attributes._LINKEDWITH,string.Empty);
					}
				}
				//Update linkedwith in list view
				UpdateList(oCurrentRecord,listView_Contacts,m_SSInfoContacts);
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
			return true;
		}

		/// <summary>
		/// Populate comboItems from lookup with blank item in TOP(exclusively for Keywords)
		/// </summary>
		private void PopulateKeywordInList()
		{
			try
			{
				// With keywords disabled the combo is only locked. Otherwise an empty entry is
				// added first; because the combo is sorted, the empty string sorts to index 0,
				// which is selected when the lookup returned any keywords.
				if(!m_Flags.EnableKeyword)
				{
					comboBox_keyword.Enabled					= false;
					return;
				}
				Hashtable				keyTable = SIManager.Instance.GetLookupValues(Constants.eLookupId.KEYWORDS,false);
				comboBox_keyword.Items.Clear();
				comboBox_keyword.Sorted = true;
				comboBox_keyword.Items.Add(string.Empty);
				if(keyTable != null && keyTable.Count > 0)
				{
					foreach (string key in keyTable.Keys)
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
		/// Populate comboItems from lookup 
		/// </summary>
		private void PopulateCategoryInList()
		{
			try
			{
				// With categories disabled, the combo is only locked and m_CategoryMap stays
				// empty. Otherwise an empty name mapped to "0" is added to the lookup table, so in
				// the sorted combo the blank entry is index 0 and is selected. The table then
				// becomes the name-to-value map read on Post.
				if(!m_Flags.EnableCategory)
				{
					comboBox_category.Enabled					= false;
					return;
				}
				Hashtable				keyTable = SIManager.Instance.GetLookupValues(Constants.eLookupId.CATEGORY,false);
				comboBox_category.Items.Clear();
				if(!keyTable.Contains(string.Empty))
					keyTable.Add(string.Empty,"0");
				if(keyTable != null && keyTable.Count > 0)
				{
					foreach (string key in keyTable.Keys)
                        comboBox_category.Items.Add(key);
					comboBox_category.SelectedIndex = 0;
					m_CategoryMap = keyTable;
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Adds the current context to the listview
		/// </summary>
		private void ProcessCurrentContext()
		{
			// When SmartOffice has a current contact and a context record of a known module, it
			// fetches that module's records for the contact and looks for the one whose Id equals
			// the context. The matching entry in m_TotalRecords then gets that link and display
			// text, the display text also serving as its source. Any missing piece ends the method
			// silently.
			SIManager				oSIManager				= SIManager.Instance;
			try
			{
				string				sCurrentContactId		= oSIManager.GetSOCurContactId();
				//We need to bail out, if no context...
				if(string.IsNullOrEmpty(sCurrentContactId))
					return;

				string				sCurrentContext			= oSIManager.GetSOCurContextId();
				if(string.IsNullOrEmpty(sCurrentContext))
					return;
				// The context id is passed by ref, so the id compared below is whatever
				// GetCurrentContextModule leaves in it.
				int					nModule					= (int)SmartUtil.GetCurrentContextModule(ref sCurrentContext);
				if(nModule == (int) eModule.UNKNOWN)
					return;

				//Let us get the the module detail, request template for it..
				string				sXmlTag					= string.Empty;
				string				sResponseObj			= string.Empty;
				ResponseTemplate	oResponseTemplate		= null;
				m_Module.GetDetailsForModule(nModule,ref sXmlTag,
													ref oResponseTemplate,
													ref sResponseObj);
				if(string.IsNullOrEmpty(sXmlTag))
					return;
				//first request using record by object..
				XmlNode				oRequestNode			= oSIManager.LoadXMLTemplate(sXmlTag);
				m_Module.SetRequestFilterForModule(nModule,sCurrentContactId,
																ref oRequestNode);
                string sResult = oSIManager.SendRequestXML(oRequestNode.OuterXml);
                SmartObjectArray	oResult					= oSIManager.ParseResponse2(sResult,oResponseTemplate);
				if(SmartObjectArray.IsNullOrEmpty(oResult)) return;
				SmartObject			oContextRecord			= null;
				//We will iterated thr result to find whether the context exist,
				//assuming such org applicaiton will be like many to many realtion.
				//where res can be many in temwhmch some may be child res and some
				//seperate top level parent
				for(int nRow = 0; nRow < oResult.Count; ++nRow)
				{
					// oContextRecord is reset to null after each miss, so after the loop it is
					// non-null only when some record's Id matched the context.
					oContextRecord								= oResult.GetAt(nRow);
					//We need only top one for the context
					if(oContextRecord.Id.Equals(sCurrentContext))
					{
						break;
					}
					oContextRecord								= null;
				}
				//No mro parent ...?!!!
				if(SmartObject.IsNull(oContextRecord)) return;
				//Format the display text for the context, as per record settings
				string				sDisplayText			= m_Module.GetLinkedWithDisplayText(nModule,oContextRecord);
				//We should modify current selected contact with new one
				SmartObject			oSelectedContact		= m_TotalRecords.GetById(sCurrentContactId);
				if(oSelectedContact != null)
				{
					//Update linked information
					oSelectedContact.SetAttrValue(Constants.Attributes.LINKED_WITH,sCurrentContext);
					oSelectedContact.SetAttrValue(Constants.Attributes._LINKEDWITH,sDisplayText);
					oSelectedContact.SetAttrValue(Constants.Attributes._SOURCE,sDisplayText);
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// For every non-empty id, each record with that Id is marked selected. Existing selections
		/// are never cleared, and repeated ids have no further effect.
		/// </summary>
		private void SetSelectedStatus(string[] selectedIds, SmartObjectArray oSearchedRecords)
		{
			try
			{
				foreach(string strSelectedRecord in selectedIds)
				{
					if(string.IsNullOrEmpty(strSelectedRecord))
					{
						continue;
					}
					
					for(int indx = 0; indx < oSearchedRecords.Count; indx++)
					{
						SmartObject oRecord = oSearchedRecords.GetAt(indx);
						if(oRecord.Id.Equals(strSelectedRecord))
						{
							oRecord.IsSelected	= true;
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
		/// For each checked record with a non-empty Id, the first record in oSelectedRecords with
		/// the same Id receives its LinkedWith and _LinkedWith values.
		/// </summary>
		private void CopyLinkedWithInfo(SmartObjectArray oCheckedRecords,
											  SmartObjectArray oSelectedRecords)
		{
			try
			{
				for(int nIndCount = 0; nIndCount < oCheckedRecords.Count; nIndCount++)
				{
					SmartObject					oTemp			= oCheckedRecords.GetAt(nIndCount);
					if(string.IsNullOrEmpty(oTemp.Id))
						continue;
					for(int nOriCount = 0; nOriCount < oSelectedRecords.Count; nOriCount++)
					{
						SmartObject				oRecord			= oSelectedRecords.GetAt(nOriCount);
						if(oTemp.Id.Equals(oRecord.Id))
						{
							oRecord.SetAttrValue("LinkedWith",
													oTemp.GetAttrValue("LinkedWith"));
							oRecord.SetAttrValue("_LinkedWith",
								oTemp.GetAttrValue("_LinkedWith"));
							break;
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
		/// Clears both link attributes on the contact selected in listView_Contacts and refreshes
		/// its row from the record itself. No selection shows a message; a row without a record
		/// does nothing.
		/// </summary>
		private void RemoveLinkFromList(ListView listview)
		{
			SmartObject oCurrentRecord = null;
			int nSelection = listView_Contacts.SelectedIndices.Count;
			try
			{
				if(nSelection == 0)
				{
					ProgressBar.End();
					EzMessageBox.ShowMessage(Handle,ResourceHelper.MSG_NOSELCONTACTS,string.Empty,ConfigManager.Instance.AppName);
					return;
				}
				int						nRow					= listView_Contacts.SelectedIndices[0];
				oCurrentRecord									= (SmartObject)listView_Contacts.Items[nRow].Tag;
				if(SmartObject.IsNull(oCurrentRecord)) return;
				oCurrentRecord.SetAttrValue(Constants.Attributes.LINKED_WITH,string.Empty);
				oCurrentRecord.SetAttrValue(Constants.Attributes._LINKEDWITH,string.Empty);
				UIManager.UpdateList(oCurrentRecord,listView_Contacts,m_SSInfoContacts);
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// True when m_AlreadyPostedContacts holds a record with the same Id; a null contact gives
		/// false.
		/// </summary>
		private bool IsAlreadyPostedContact(SmartObject oSelectedContact)
		{
			bool		bIsExisting = false;
			try
			{
				if(oSelectedContact == null)
					return bIsExisting;
				SmartObject			oContact		= m_AlreadyPostedContacts.GetById(oSelectedContact.Id);
				if(oContact != null) bIsExisting	= true;
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
			return bIsExisting;
		}

		/// <summary>
		/// Fills display columns on each record. Birth date is reformatted with ShortDateFormat.
		/// The phone is built from country, area and number joined by "-", with stray dashes
		/// trimmed: no country, area 555 and number 1234 give "-555-1234", trimmed to "555-1234".
		/// The address parts are joined by ", " (line parts L1, city C and country K give "L1, C,
		/// K"). A product id is turned into its name.
		/// </summary>
		private void FormatSICols(ref SmartObjectArray oContactArray)
		{
			try
			{
				for(int nOrder = 0; nOrder < oContactArray.Count; nOrder++)
				{
					SmartObject		oSmartObject		= oContactArray.GetAt(nOrder);
					if(oSmartObject == null) continue;

					// Format Dob
					string			strDob				= oSmartObject.GetAttrValue(Constants.SearchContacts.Dob);
					if(!string.IsNullOrEmpty(strDob))
					{
						strDob							= Convert.ToDateTime(strDob).ToString(Constants.Globals.ShortDateFormat);
						oSmartObject.SetAttrValue(Constants.SearchContacts.Dob,strDob);
					}
					//Preferred Phone formatting

					string			strPref				= string.Empty;
					string			strPrefNoSEP		= string.Empty;
					string			csCountryCode		= string.Empty;
					string			sAreaCode			= string.Empty;
					string			sPhoneNumber		= string.Empty;
					csCountryCode						= oSmartObject.GetAttrValue(Constants.SearchContacts.CountryCode);
					if(!string.IsNullOrEmpty(csCountryCode))
						strPref							=  csCountryCode;
					
					sAreaCode							= oSmartObject.GetAttrValue(Constants.SearchContacts.AreaCode);
					if(!string.IsNullOrEmpty(sAreaCode))
						strPref							= strPref +  "-" + sAreaCode;
					
					sPhoneNumber						= oSmartObject.GetAttrValue(Constants.SearchContacts.PhoneNo);
					if(!string.IsNullOrEmpty(sPhoneNumber))
						strPref							= strPref +  "-" + sPhoneNumber;
					
					strPref								= strPref.Trim(new char[]{'-'});
					oSmartObject.SetAttrValue(Constants.SearchContacts.PreferredPhone,strPref);

					//Pref_address string formation
					string			strPrefAdd			= string.Empty;
					string			sLine1Add			= string.Empty;
					string			sLine2Add			= string.Empty;
					string			sLine3Add			= string.Empty;
					string			sCity				= string.Empty;
					string			sState				= string.Empty;
					string			sCountry			= string.Empty;

					sLine1Add							= oSmartObject.GetAttrValue(Constants.SearchContacts.Line1);
					if(!string.IsNullOrEmpty(sLine1Add))
						strPrefAdd						= sLine1Add;
					
					sLine2Add							= oSmartObject.GetAttrValue(Constants.SearchContacts.Line2);
					if(!string.IsNullOrEmpty(sLine2Add))
						strPrefAdd						= strPrefAdd +  ", "  +sLine2Add;
					
					sLine3Add							= oSmartObject.GetAttrValue(Constants.SearchContacts.Line3);
					if(!string.IsNullOrEmpty(sLine3Add))
						strPrefAdd						= strPrefAdd +  ", "  +sLine3Add;
					
					sCity								= oSmartObject.GetAttrValue(Constants.SearchContacts.City);
					if(!string.IsNullOrEmpty(sCity))
						strPrefAdd						= strPrefAdd +  ", "  +sCity;
					
					sState								= oSmartObject.GetAttrValue(Constants.SearchContacts.State);
					if(!string.IsNullOrEmpty(sState))
						strPrefAdd						= strPrefAdd +  ", "  +sState;
					
					sCountry							= oSmartObject.GetAttrValue(Constants.SearchContacts.Country);
					if(!string.IsNullOrEmpty(sCountry))
						strPrefAdd						= strPrefAdd +  ", "  +sCountry;

					strPrefAdd							= strPrefAdd.Trim(new char[]{','});

					oSmartObject.SetAttrValue(Constants.SearchContacts.PreferredAddress,strPrefAdd);

					//Process the Product ID.
					string			sProdId				= oSmartObject.GetAttrValue(Constants.SearchContacts.Product);
					if(!string.IsNullOrEmpty(sProdId))
					{
						sProdId							= m_ChangeMgmt.GetProduct(sProdId);
						oSmartObject.SetAttrValue(Constants.SearchContacts.Product, sProdId);
					}
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		private SmartObjectArray GoForContactSearch(string SearchExpr,string SearchExpr1,FormSearchContacts oSOContacts)
		{
			// Runs the first search expression and names its result "Contacts" for contact or both
			// searches, "Businesses" otherwise. A second expression, when present, is run and
			// named "Businesses". A server error or two empty results show a message and return
			// null; otherwise both arrays go into one wrapper SmartObject, returned as a
			// one-element array.
			SmartObjectArray		oSOContactsResult		= new SmartObjectArray();
			SmartObjectArray		oResult					= null;
			SmartObjectArray		oResult1					= null;

			try
			{
				SIManager				oSIManager				= SIManager.Instance;
				//Setup progress bar
				ProgressBar.Start(ResourceHelper.MSG_PROGRESS_SEARCH_CONTACT,this);
				//Request for contact search (RecordsByCondition)
				oResult									= SearchSOContacts(SearchExpr);
				if(!SmartObjectArray.IsNullOrEmpty(oResult))
				{
					if(oSOContacts.ContactSearchType==eContactSearchType.CONTACT || oSOContacts.ContactSearchType==eContactSearchType.BOTH)
						oResult.Name						= "Contacts";
					else
						oResult.Name						= "Businesses";
				}
				if(!string.IsNullOrEmpty(SearchExpr1))
				{
					oResult1							= SearchSOContacts(SearchExpr1);
					if(!SmartObjectArray.IsNullOrEmpty(oResult1))
						oResult1.Name						= "Businesses";
				}
				//If some error occured, report it!
				if(!oSIManager.IsResponseStatusOK)
				{
					ProgressBar.End();
					EzMessageBox.ShowMessage(Handle,oSIManager.GetLastErrorMessage(),string.Empty,ConfigManager.Instance.AppName);
					return null;
				}
				//No result,..!
				if(SmartObjectArray.IsNullOrEmpty(oResult) && SmartObjectArray.IsNullOrEmpty(oResult1))
				{
					//Remove progress bar
					ProgressBar.End();
					//Show message and return.
					EzMessageBox.ShowMessage(Handle,ResourceHelper.MSG_CONTACT_NOCONTACTFOUND,string.Empty,ConfigManager.Instance.AppName);
					return null;
				}
				//Remove progress bar
				ProgressBar.End();
				SmartObject otemp = new SmartObject();
				otemp.AppendSmartObjectArray(oResult);
				otemp.AppendSmartObjectArray(oResult1);
				oSOContactsResult.Add(otemp);
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
			return oSOContactsResult;
		}

		/// <summary>
		/// This method loads a XML template, sets the condition and sends it to
		/// server and gets back a resultset of indivisuals. 
		/// </summary>
		/// <param name="condition"></param>
		/// <returns></returns>
		private SmartObjectArray SearchSOContacts(string condition)
		{
			// The condition is appended as raw XML into the SearchExpr node, so it has to be a
			// well-formed fragment. When the contact product property is exposed, an empty Product
			// element is added to the Contact node. The reply is parsed with the SEARCHCONTACTS
			// template, and null is returned if anything throws.
			SmartObjectArray		retSIObjects	= null;
			SIManager				siMgr			= SIManager.Instance;
			try
			{
				XmlNode					oSearchNode = siMgr.LoadXMLTemplate(Constants.SIRequestXMLIds.SearchContacts);
				
				XmlNode pNode = oSearchNode.SelectSingleNode(Constants.SearchContacts.SearchExpr);
				pNode.InnerXml += condition;

				// Check if the Product Element is exposed before adding it to the request.
				if(SIManager.Instance.HasContactProductProp)
				{
					XmlNode pContactNode = oSearchNode.SelectSingleNode(Constants.SearchContacts.Contact);
					pContactNode.InnerXml += "<Product/>";
				}
				string strXMLNode = oSearchNode.OuterXml;
                string sResult = siMgr.SendRequestXML(strXMLNode);
                retSIObjects	= siMgr.ParseResponse2(sResult,
												ConfigManager.Instance.GetResponseTemplate("SEARCHCONTACTS"));
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
			return retSIObjects;
		}

		private void ResizeEditBox()
		{
			try
			{
				// Follows the cell only while the editor is open over a known row.
				if(_CurrentListViewItem != null && _TextEditbox.Visible)
				{
					_TextEditbox.Size = _CurrentListViewItem.SubItems[_IndexOfSelectedSubItem].Bounds.Size;
					_TextEditbox.Location	= _CurrentListViewItem.SubItems[_IndexOfSelectedSubItem].Bounds.Location;
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}
		/// <summary>
		/// Gets the subitem on a particular position in listview.
		/// </summary>
		/// <param name="x">x Position</param>
		/// <param name="y">y Position</param>
		/// <returns>Index of subitem</returns>
		private int GetSubItemAt(int x, int y)
		{
			// Walks the columns left to right from the row's left edge, adding widths. With the
			// row at 0, widths 100, 150 and 80, and x = 180: column 0 fails (180 < 100 is false),
			// the left edge becomes 100, and column 1 matches (180 < 250). It returns -1 when no
			// row is under the point or x is past the last column.
			int			nSelectedSubItemIndex							= -1;
			try
			{
				ListViewItem				oCurrentListViewItem		= listView_alreadyposted.GetItemAt(x,y);
				if(oCurrentListViewItem != null)
				{
					//Get the row bounds
					Rectangle				r							= oCurrentListViewItem.GetBounds(ItemBoundsPortion.Entire);
					int						subItemLeft					= r.Left;
					for(int index = 0; index < listView_alreadyposted.Columns.Count; index++)
					{
						//Get the sub item and check whether the cursor 
						//is in bounds!
						ColumnHeader		oColumn						= listView_alreadyposted.Columns[index];
						if(x < subItemLeft+oColumn.Width)
						{
							nSelectedSubItemIndex					= oColumn.Index;
							break;
						}
						//If not check on next column with updated left bound
						subItemLeft									+= oColumn.Width;
					}
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
			return nSelectedSubItemIndex;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Property for setting mail information
		/// </summary>
		public SmartObject SOMailInfo
		{
			// Read by GetEmailSource when the form loads, so it has to be assigned before showing
			// the form.
			set{m_SOMailInfo	= value;}
		}

		/// <summary>
		/// Property for getting checked contacts
		/// </summary>
		public SmartObjectArray SelectedContacts
		{
			// Null until a Post succeeds; it then holds the records UIManager.GetSelectedRecords
			// took from the contacts grid.
			get {return m_SelectedContacts;}
		}
		public SmartObjectArray AlreadyPostedContacts
		{
			get {return m_AlreadyPostedContacts;}
		}
		/// <summary>
		/// Property for getting total records returned by search
		/// </summary>
		public SmartObjectArray TotalRecord
		{
			// The same array that AddRecords appends to and ProcessCurrentContext edits during
			// load.
			get{return m_TotalRecords;}
		}

		/// <summary>
		/// Property for retrieving keyword text
		/// </summary>
		public string Keyword
		{
			// Raw text of the keyword combo at Post; that combo is not a drop-down list, so it can
			// hold typed text.
			get{return m_Keyword;}
		}

		/// <summary>
		/// Property for retrieving category text
		/// </summary>
		public string Category
		{
			// Stored value from m_CategoryMap for the shown category, not the shown text.
			get{return m_Category;}
		}

		/// <summary>
		/// Property for descrption
		/// </summary>
		public string SubjectDesc
		{
			get {return m_Subject_Desc;}
			// Setting it before load prefills the description box; after a successful Post it
			// holds the final text.
			set {m_Subject_Desc	= value;}
		}

		/// <summary>
		/// Property for retrieving Activity information
		/// </summary>
		public ActivityInfo GetActivityInfo
		{
			get {return m_ActivityInfo;}
		}

		/// <summary>
		/// Property for setting flags. Don't finalize flag's state until form is
		/// finaize state.
		/// </summary>
		public Flags SetFlags
		{
			// Has to be assigned before the form loads; Post also writes the chosen options back
			// into this object.
			set {m_Flags =  value;}
		}

		/// <summary>
		/// Setter method for intializing list view with contacts 
		/// passed as parameter
		/// </summary>
		/// <param name="records">Selected contacts</param>
		public void AddRecords(SmartObjectArray records)
		{
			// Appends to m_TotalRecords; records added after load do not appear in the grid.
			m_TotalRecords.Add(records);
		}
		public void AddAlreadyPostedContacts(SmartObjectArray records)
		{
			// Appends to the list that seeds the file grid during load.
			m_AlreadyPostedContacts.Add(records);
		}
		/// <summary>
		/// Property for Selected OfficeId.
		/// </summary>
		public string SelectedOfficeId
		{
			get{return m_SelectedOfficeId;}
		}
        public bool LinkedDirectory
        {
            // Read only during load, so it has to be set before the form is shown.
            set { _bLinkedDirectory = value; }
        }

		public List<string> SelectedAdviceIds
		{
			// Returns the form's own list, which the advice and privacy handlers may clear.
			get { return _SelectedAdviceIds; }
		}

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

		public string OboUserId
		{
			get { return m_OboUserId; }
		}

		public string RecommendationDate
		{
			get { return _RecommendationDate; }
		}

		public string DisclosureDate
		{
			get { return _DisclosureDate; }
		}

		public bool IsAdviceChecked
		{
			get
			{
				// When HideAdvicechkbox hides the checkbox, its Enabled state alone stands for
				// advice being on, since the privacy and link-only handlers disable it. Otherwise
				// the box also has to be checked.
				if(SIManager.Instance.HideAdvicechkbox) return checkBox_Advice.Enabled;
				else return checkBox_Advice.Enabled && checkBox_Advice.Checked;
			}
		}
		#endregion

	}
}
#endregion
