/*
 * Hooks a Word COM add-in into Word, builds a localized ribbon and routes letter, report, print
 * and email actions to SmartBinderHelper. Word calls OnConnection and then OnStartupComplete,
 * which attach the event handlers. The window, open, change and close handlers read a sidecar XML
 * or stored letter info and call ResetToolBarButton, which rewrites the button flags and
 * invalidates the ribbon so Word asks IsBtnEnable again. Ribbon clicks record the calling button
 * and merge-code count in the shared DocumentSession before handing work to the helper, and clear
 * the calling button afterwards. Shutdown detaches the handlers, unloads the helper and releases
 * the Word object.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Resources;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using Extensibility;
using Microsoft.Win32;
using Microsoft.Office;
using Microsoft.Office.Interop;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Core;
using stdole;
using ZENRELIX.SmartOffice.Interop.EZRibbon;
using Tortaza.SmartOffice.Client.SmartBinder;
using IRibbonUI = ZENRELIX.SmartOffice.Interop.EZRibbon.IRibbonUI;
using IRibbonControl = ZENRELIX.SmartOffice.Interop.EZRibbon.IRibbonControl;

namespace Tortaza.SmartOffice.Client.SmartBinderWordPlugin
{
	[GuidAttribute("AF68F01F-4DDD-48a1-92B2-4F222783B468"), ProgId("SmartOffice.SmartBinderWordPlugin.Connect")]
	public partial class Connect : Object, Extensibility.IDTExtensibility2, ZENRELIX.SmartOffice.Interop.EZRibbon.IRibbonExtensibility
	{
		/// <summary>
		/// Set in OnConnection; set back to null in OnBeginShutdown after release, which makes a
		/// second shutdown call return early.
		/// </summary>
		private Microsoft.Office.Interop.Word.Application _ApplicationObject;
		private object _AddInInstance;
		private double _WordVersion;
		private LogWriter _LogWriter = LogWriter.Instance;
		/// <summary>
		/// Built in OnConnection around the Word application. Nearly every handler goes through it,
		/// so it must exist before any event or ribbon callback runs.
		/// </summary>
		private SmartBinderHelper _Helper;

		#region Button Variables

		/// <summary>
		/// These flags are what IsBtnEnable returns to the ribbon. Only ResetToolBarButton changes
		/// them, and the ribbon sees a change only after Invalidate.
		/// </summary>
		private bool _EnableExpandMergeCodesBtn = true;
		private bool _EnableInsertMergeCodeBtn = true;
		private bool _EnableUndoExpandMergeCodesBtn = true;
		private bool _EnableSaveBtn = true;
		private bool _EnableSaveAsBtn = true;
		private bool _EnableSaveAndCloseBtn = true;
		private bool _EnableInsertLetterBtn = true;
		private bool _EnableOpenLetterBtn = true;
		private bool _EnableInsertHFBtn = true;
		private bool _EnablePrintBtn = true;
		private bool _EnableEmailBtn = true;

		#endregion

		/// <summary>
		/// Set from the sidecar XML in UpdateDocumentInfo. While true, ResetToolBarButton turns off
		/// expand, undo, print and email.
		/// </summary>
		private bool _NewTemplate = false;
		private int _SOVersion = 0;
		/// <summary>
		/// One value for the whole add-in, not per document, so it reflects the document handled
		/// last. IsLetterDraftorUnsent sets it, and a successful Save As sets it to true.
		/// </summary>
		private bool _IsLetterDraft = false;
		/// <summary>
		/// Starts true. UpdateDocumentInfo sets it from the new-template flag, and a successful
		/// print or email clears it. Together with _IsLetterDraft it decides whether Save stays
		/// enabled.
		/// </summary>
		private bool _IsBlankDocument = true;
		/// <summary>
		/// Per-document key/value store for the merge-code count, title, type and calling button.
		/// The same instance is handed to the helper through SetDocumentSession before helper calls
		/// that read it.
		/// </summary>
		private DocumentSession _docSession = new DocumentSession();

		/// <summary>
		/// Null until Word calls OnLoadCustomUI, so every Invalidate call checks it first.
		/// </summary>
		private IRibbonUI _RibbonUIObject = null;

		public Connect()
		{
			// SetCompatibleTextRenderingDefault throws if a Windows Forms window already exists in
			// the process. The empty catch lets the add-in still load in that case.
			try
			{
				System.Windows.Forms.Application.EnableVisualStyles();
				System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
			}
			catch (Exception)
			{

			}
		}


		#region Connect related code
		/// <summary>
		/// Runs during COM registration and writes the Word Addins entry under HKLM so Word finds
		/// the ProgId. Any failure, such as missing registry rights, is swallowed.
		/// </summary>
		[ComRegisterFunctionAttribute]
		public static void CustomRegister(Type t)
		{
			try
			{
				RegistryKey root = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Office\\Word\\Addins", true);
				// Creates the Addins key when opening it returns null, so the subkey below always
				// has a parent.
				if (root == null)
					root = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\Microsoft\\Office\\Word\\Addins",
						RegistryKeyPermissionCheck.Default);
				// CreateSubKey opens the key if it already exists, so registering twice overwrites
				// the values instead of failing.
				root = root.CreateSubKey("SmartOffice.SmartBinderWordPlugin.Connect");
				root.SetValue("FriendlyName", Constants.REGKEY_FRIENDLYNAME);
				root.SetValue("Description", Constants.REGKEY_DESCRIPTION);
				root.SetValue("CommandLineSafe", 0x1, RegistryValueKind.DWord);
				// In Office's Addins convention, LoadBehavior 3 means the add-in loads at startup.
				root.SetValue("LoadBehavior", 0x3, RegistryValueKind.DWord);
				root.Close();
			}
			catch (Exception)
			{

			}
		}

		/// <summary>
		/// Reverses CustomRegister by deleting the whole ProgId subtree. Errors are swallowed.
		/// </summary>
		[ComUnregisterFunctionAttribute]
		public static void CustomUnregister(Type t)
		{
			try
			{
				RegistryKey root = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Office\\Word\\Addins", true);
				root.DeleteSubKeyTree("SmartOffice.SmartBinderWordPlugin.Connect");
				root.Close();
			}
			catch (Exception)
			{

			}
		}

		/// <summary>
		/// Captures the Word object and builds the helper. When Word connects the add-in after
		/// startup, for example from the COM Add-ins dialog, it never raises OnStartupComplete, so
		/// that method is called here.
		/// </summary>
		public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
		{
			try
			{
				_ApplicationObject = (Microsoft.Office.Interop.Word.Application)application;
				_AddInInstance = addInInst;
				_WordVersion = Util.ToDouble(_ApplicationObject.Version);
				_Helper = new SmartBinderHelper(ref _ApplicationObject);
				if (connectMode != ext_ConnectMode.ext_cm_Startup)
				{
					OnStartupComplete(ref custom);
				}
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
		}


		/// <summary>
		/// Only a host shutdown leads to OnBeginShutdown. Other disconnect modes do nothing here.
		/// </summary>
		public void OnDisconnection(ext_DisconnectMode disconnectMode, ref Array custom)
		{
			try
			{
				if (disconnectMode == ext_DisconnectMode.ext_dm_HostShutdown)
				{
					OnBeginShutdown(ref custom);
				}
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
		}


		/// <summary>
		/// Attaches the handlers and then may start the companion process. The finally block marks
		/// the Normal template as saved, so Word treats it as unchanged even if startup failed part
		/// way.
		/// </summary>
		public void OnStartupComplete(ref Array custom)
		{
			try
			{
				AttachEventHandlers();
				LaunchSBDXO();
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
			finally
			{
				_ApplicationObject.NormalTemplate.Saved = true;
			}
		}


		public void OnBeginShutdown(ref Array custom)
		{
			try
			{
				// Returns early if the Word object was never set or was already released.
				if (_ApplicationObject == null)
					return;
				DetachEventHandlers();
				_Helper.Unload();
				_LogWriter.LogException(string.Empty);

				// See Article: 776181
				if (_ApplicationObject != null)
				{
					// Drops the runtime callable wrapper's reference to Word right away, so Word's
					// exit does not depend on garbage collection.
					Marshal.ReleaseComObject(_ApplicationObject);
					_ApplicationObject = null;
				}
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
		}

		#endregion


		#region Load Custom UI
		/// <summary>
		/// Word passes the ribbon here through the onLoad callback. Keeping it allows Invalidate
		/// later.
		/// </summary>
		public void OnLoadCustomUI(IRibbonUI ribbon)
		{
			_RibbonUIObject = ribbon;
		}


		/// <summary>
		/// Word asks for ribbon XML once for each ribbon type. Only the document ribbon gets
		/// markup, and every other ID gets an empty string, which means no custom UI for that
		/// ribbon.
		/// </summary>
		public string GetCustomUI(string ribbonID)
		{
			string xmlContent = string.Empty;
			try
			{
				switch (ribbonID)
				{
					case "Microsoft.Word.Document":
						xmlContent = TransformXml(Resources.RibbonUI);
						break;
					default:
						xmlContent = string.Empty;
						break;
				}
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
			return xmlContent;
		}

		/// <summary>
		/// Parses the embedded ribbon XML and replaces label and screentip values with localized
		/// strings. If parsing fails, the method returns an empty string and the ribbon shows
		/// nothing custom.
		/// </summary>
		private string TransformXml(string rawxml)
		{
			string xmlContent = string.Empty;
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(rawxml);
				string[] attribs = new string[] { Constants.ATTR_LABEL
					, Constants.ATTR_SCREENTIP};

				// The walk starts from the document's top-level children, and UpdateAttrValue
				// recurses to every depth.
				XmlNodeList nodes = doc.ChildNodes;
				UpdateAttrValue(ref nodes, attribs);
				xmlContent = doc.OuterXml;
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
			return xmlContent;
		}

		/// <summary>
		/// Depth-first walk: it visits a node's children before the node's own attributes. Each
		/// label or screentip value is treated as a resource key. A lookup that returns null or
		/// empty leaves the original text, so a key with no resource keeps its literal value.
		/// </summary>
		private void UpdateAttrValue(ref XmlNodeList list, string[] attribs)
		{
			XmlNodeList itemlist = null;
			XmlNode itemnode = null;
			try
			{
				foreach (XmlNode node in list)
				{
					if (node.HasChildNodes)
					{
						itemlist = node.ChildNodes;
						// The recursion reuses the itemlist variable, which is safe because every
						// level has its own local copy.
						UpdateAttrValue(ref itemlist, attribs);
					}
					// Text and comment nodes have null Attributes, so this check stops them from
					// being probed.
					if (node.Attributes != null)
					{
						foreach (string attrib in attribs)
						{
							itemnode = node.Attributes.GetNamedItem(attrib);
							if (itemnode != null)
							{
								string value = ResourceHelper.GetString(itemnode.Value);
								if (!string.IsNullOrEmpty(value))
									itemnode.Value = value;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
			finally
			{
			}
		}
		#endregion

		#region Button Manager

		/// <summary>
		/// The ribbon getEnabled callback. It maps each known control Id to its flag. Any Id not
		/// listed here stays enabled because result starts as true.
		/// </summary>
		public bool IsBtnEnable(IRibbonControl button)
		{
			bool result = true;
			try
			{
				string id = button.Id;
				if (id == "ExpandMergeCodes")
					result = _EnableExpandMergeCodesBtn;
				else if (id == "InsertMergeCodes")
					result = _EnableInsertMergeCodeBtn;
				else if (id == "UndoMergeCodes")
					result = _EnableUndoExpandMergeCodesBtn;
				else if (id == "InsertFormLetter")
					result = _EnableInsertLetterBtn;
				else if (id == "OpenFormLetter")
					result = _EnableOpenLetterBtn;
				else if (id == "InsertHeaderFooter")
					result = _EnableInsertHFBtn;
				else if (id == "Save")
					result = _EnableSaveBtn;
				else if (id == "SaveAs")
					result = _EnableSaveAsBtn;
				else if (id == "SaveClose")
					result = _EnableSaveAndCloseBtn;
				else if (id == "PrintSave")
					result = _EnablePrintBtn;
				else if (id == "EmailSave")
					result = _EnableEmailBtn;
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
			return result;
		}

		public bool IsBtnVisible(IRibbonControl button)
		{
			bool result = true;
			try
			{
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
			return result;
		}

		/// <summary>
		/// Only the report-template group depends on configuration. It is visible only when the
		/// HKCU value exists and converts to true. A missing value hides it. Every other group is
		/// visible.
		/// </summary>
		public bool IsGroupVisible(IRibbonControl group)
		{
			bool result = true;
			try
			{
				string id = group.Id;
				if (id == Constants.GRP_REPORT_TEMPLATE)
				{
					object value = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetRegValue(
						Microsoft.Win32.Registry.CurrentUser, Constants.RegPath_SODI, Constants.RegKey_Enable_SmartReportPro);
					if (value != null)
						result = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Converter.ToBool((string)value);
					else result = false;
				}
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
			return result;
		}

		/// <summary>
		/// Rewrites the enable flags for a document type and a do-not-update flag given as strings.
		/// Empty strings become "0", which leads to the default branch. The named cases set only
		/// some flags, so the flags they skip keep whatever values an earlier call left.
		/// </summary>
		private void ResetToolBarButton(string DocType, string DisableSaveButton)
		{
			//If letter is already presend on client machine.
			//then don't allow it for updating, only allow close button
			try
			{
				if(string.IsNullOrEmpty(DocType))
					DocType="0";
				if(string.IsNullOrEmpty(DisableSaveButton))
					DisableSaveButton = "0";
				// A non-numeric type throws here. The catch logs it, and the flags and ribbon stay
				// unchanged.
				int docType = Convert.ToInt32(DocType);
				bool DisSaveButton = Util.ToBool(DisableSaveButton);
				switch (docType)
				{
					// Attachment profile: only the three save actions stay enabled.
					case 8://Attachment
						_EnableInsertMergeCodeBtn = false;
						_EnableExpandMergeCodesBtn = false;
						_EnableUndoExpandMergeCodesBtn = false;
						_EnablePrintBtn = false;
						_EnableEmailBtn = false;
						_EnableInsertLetterBtn = false;
						_EnableOpenLetterBtn = false;
						_EnableInsertHFBtn = false;
						_EnableSaveBtn = true;
						_EnableSaveAsBtn = true;
						_EnableSaveAndCloseBtn = true;
						break;

					// Report profile: Save As and expand are disabled, while inserting merge codes
					// and letters stays allowed.
					case 100://Report doc
						_EnableInsertMergeCodeBtn = true;
						_EnableExpandMergeCodesBtn = false;
						_EnablePrintBtn = false;
						_EnableEmailBtn = false;
						_EnableInsertLetterBtn = true;
						_EnableOpenLetterBtn = true;
						_EnableSaveBtn = true;
						_EnableSaveAsBtn = false;
						_EnableSaveAndCloseBtn = true;
						break;

					case 2://Letter, from outlook
						_EnableExpandMergeCodesBtn = false;
						_EnablePrintBtn = false;
						_EnableEmailBtn = false;
						_EnableSaveBtn = true;
						_EnableSaveAsBtn = true;
						_EnableSaveAndCloseBtn = true;
						_EnableInsertMergeCodeBtn = true;
						break;

					case 3://Print doc
					case 4://EMail doc
						_EnableInsertLetterBtn = false;
						_EnableOpenLetterBtn = false;
						_EnableSaveBtn = true;
						_EnableSaveAsBtn = true;
						_EnableSaveAndCloseBtn = true;
						_EnableInsertMergeCodeBtn = true;
						break;

					// Default profile: every flag except undo is turned back on. Undo depends only
					// on the stored merge-code count below.
					default:
						_EnableExpandMergeCodesBtn = true;
						_EnableInsertHFBtn = true;
						_EnablePrintBtn = true;
						_EnableEmailBtn = true;
						_EnableInsertLetterBtn = true;
						_EnableOpenLetterBtn = true;
						_EnableSaveBtn = true;
						_EnableSaveAsBtn = true;
						_EnableSaveAndCloseBtn = true;
						_EnableInsertMergeCodeBtn = true;
						break;
				}
				// Undo is enabled only when an expansion recorded a positive count. When the
				// session has no value, the undo flag keeps its previous state.
				object mergeCodeCount = _docSession.GetValue(_ApplicationObject.ActiveDocument, Constants.MERGE_CODE_COUNT);
				if(mergeCodeCount != null)
				{
					int iMergeCodeCount = !string.IsNullOrEmpty(mergeCodeCount.ToString()) ? (int)mergeCodeCount : 0;
					_EnableUndoExpandMergeCodesBtn = (iMergeCodeCount > 0);
				}
				// Applied after the switch, so a new template overrides whatever the type profile
				// enabled.
				if (_NewTemplate)
				{
					_EnableExpandMergeCodesBtn = false;
					_EnableUndoExpandMergeCodesBtn = false;
					_EnablePrintBtn = false;
					_EnableEmailBtn = false;
				}
				// A do-not-update flag takes priority over the draft rules. For example, type "8"
				// with a flag that converts to true ends with Save and Save & Close disabled and
				// Save As still enabled.
				if (DisSaveButton)
				{
					_EnableSaveBtn = false;
					_EnableSaveAndCloseBtn = false;
					_EnableExpandMergeCodesBtn = false;
					_EnableInsertMergeCodeBtn = false;
				}
				else if (!_IsLetterDraft && !_IsBlankDocument)
				{
					_EnableSaveBtn = _IsLetterDraft;
					_EnableSaveAndCloseBtn = _IsLetterDraft;
				}
				// Makes Word call IsBtnEnable again so the new flags take effect.
				if (_RibbonUIObject != null)
					_RibbonUIObject.Invalidate();
				
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
			finally { }
		}

		/// <summary>
		/// Reports whether the command bar named "Envelope" is visible. The command bars are read
		/// through late binding. If that read fails, the method tries the same property on the
		/// object returned by the ACTIVEEXPLORER member. An exception in that second attempt is not
		/// caught here and reaches the caller.
		/// </summary>
		private bool IsEnvelopeOpen()
		{
			bool result = false;
			Microsoft.Office.Core.CommandBars cbs;
			try
			{
				cbs = (Microsoft.Office.Core.CommandBars)_ApplicationObject.GetType().InvokeMember(
				   Constants.COMMANDBARS, BindingFlags.GetProperty, null, _ApplicationObject, null);
			}
			catch (Exception)
			{
				object activeinspector = _ApplicationObject.GetType().InvokeMember(Constants.ACTIVEEXPLORER, BindingFlags.GetProperty,
				 null, _ApplicationObject, null);
				cbs = (Microsoft.Office.Core.CommandBars)activeinspector.GetType().InvokeMember(
				   Constants.COMMANDBARS, BindingFlags.GetProperty, null, activeinspector, null);
			}
			try
			{
				Microsoft.Office.Core.CommandBar cb = cbs["Envelope"];
				result = cb.Visible;
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}

			return result;
		}

		/// <summary>
		/// Looks for an XML file next to the document with the same base name, loads its letter
		/// fields into a LetterInfo and stores it through the helper. It can also expand merge
		/// codes, and it then refreshes the button flags. A document with no sidecar XML only
		/// triggers a ribbon invalidate.
		/// </summary>
		private void UpdateDocumentInfo(Microsoft.Office.Interop.Word.Document doc)
		{
			try
			{
				string fileName = doc.FullName;
				FileInfo fi = new FileInfo(fileName);
				string xmlName = fi.Name;
				// Only the text after the last dot is removed. For example, "Letter.v2.docx"
				// becomes "Letter.v2.xml", and a name with no dot just gets ".xml" appended.
				if (xmlName.IndexOf('.') > -1)
					xmlName = xmlName.Remove(xmlName.LastIndexOf("."));
				xmlName += ".xml";
				FileInfo fx = new FileInfo(fi.DirectoryName + "\\" + xmlName);
				if (fx.Exists)
				{
					XmlDocument xtrack = new XmlDocument();
					xtrack.Load(fx.FullName);
					LetterInfo li = new LetterInfo();
					li.LetterID = Util.GetNodeValue(ref xtrack, Constants.ATTR_LETTERID);
					li.ContactID = Util.GetNodeValue(ref xtrack, Constants.ATTR_CONTACTID);
					li.PolicyID = Util.GetNodeValue(ref xtrack, Constants.ATTR_POLICYID);
					li.Type = Util.GetNodeValue(ref xtrack, Constants.ATTR_TYPE);
					li.ModuleID = Util.GetNodeValue(ref xtrack, Constants.ATTR_MODULEID);
					li.SSID = Util.GetNodeValue(ref xtrack, Constants.ATTR_SSID);
					li.ReadOnly = Util.GetNodeValue(ref xtrack, Constants.ATTR_READONLY);
					li.LinkTable = Util.GetNodeValue(ref xtrack, Constants.ATTR_LINKTABLE);
					li.LinkID = Util.GetNodeValue(ref xtrack, Constants.ATTR_LINKID);
					li.Private = Util.GetNodeValue(ref xtrack, Constants.ATTR_PRIVATE);
					li.FileLocation = Util.GetNodeValue(ref xtrack, Constants.FileLocation);
					li.InvokeFromSO = Util.ToBool(Util.GetNodeValue(ref xtrack, Constants.ATTR_INVOKE_FROMSO));
					li.LetterTitle = Util.GetNodeValue(ref xtrack, Constants.ATTR_TITLE);
					li.Method = Util.GetNodeValue(ref xtrack, Constants.ATTR_METHOD);
					li.EmailSubject = Util.GetNodeValue(ref xtrack, Constants.ATTR_EMAILSUBJECT);
					li.FileName = fi.FullName;
					// This becomes the reference time that DocumentBeforeClose compares with the
					// file's last write time to decide whether the letter changed.
					li.LastUploadTime = DateTime.Now;
					_NewTemplate = Util.ToBool(Util.GetNodeValue(ref xtrack, Constants.ATTR_NEWTEMPLATE));
					// The blank-document state follows the template flag: true for a new template,
					// false for any existing letter.
					if (_NewTemplate) _IsBlankDocument = _NewTemplate;
					else _IsBlankDocument = false;

					//This property _EntityIdForContext is used for checking context of output doc
					//For example if SBDX process opens letter from document/traycontrol and choose 
					//policies tray for merging, then sets this value for this letter.
					//When user wants to change value of any mergecode this value is used for 
					//determining context.
					string entityId = _Helper.GetCurrentContextId();
					if (!string.IsNullOrEmpty(entityId))
					{
						// The context id is read as "table,id". For example, "Policy,42" sets
						// LinkTable to "Policy" and LinkID to "42". With fewer than two non-empty
						// parts, the values from the XML stay.
						string[] contextList = entityId.Split(new char[] { ',' },
							StringSplitOptions.RemoveEmptyEntries);
						if (contextList.Length >= 2)
						{
							li.LinkTable = contextList[0];
							li.LinkID = contextList[1];
						}
					}
					// The title goes into the session, and the session is handed to the helper
					// before UpdateDocumentMap so the helper can use it.
					_docSession.SetValue(doc, Constants.ATTR_TITLE, li.LetterTitle);
					_Helper.SetDocumentSession = this._docSession;
					_Helper.UpdateDocumentMap(ref doc, li);

					//Expand alll mergecodes on file open if
					//letter is already inserted as an attachment in SO system.
					if (!string.IsNullOrEmpty(li.ContactID))
						_Helper.ExpandMergeCode();
					//Read only depending upon auto update value
					IsLetterDraftorUnsent(li.Method);
					ResetToolBarButton(li.Type, li.ReadOnly);
				}
				if (_RibbonUIObject != null)
					_RibbonUIObject.Invalidate();
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
			finally { }
		}

		#endregion //Button Manager

		#region Application Event handlers


		#region Document Macros Event Handlers

		/// <summary>
		/// Runs whenever a document window gains focus. A document the helper has not yet mapped is
		/// processed first. Buttons are then reset from the stored letter info. Draft and unsent
		/// letters get the default profile, and other letters get their type and read-only values.
		/// </summary>
		private void Application_WindowActivate(Microsoft.Office.Interop.Word.Document Doc,
			Microsoft.Office.Interop.Word.Window Wn)
		{
			try
			{
				if (!_Helper.IsDocumentUpdated(ref Doc))
				{
					// Locking on this instance means this handler and DocumentOpen never run
					// UpdateDocumentInfo at the same time.
					lock (this)
					{
						UpdateDocumentInfo(Doc);
					}
				}

				if (_Helper.HasLetterInfo(ref Doc))
				{
					//When document activated LinkID and LinkTable are retrieved from
					//either document variable or xml map.
					LetterInfo letterInfo = _Helper.GetLetterInfo(ref Doc);
					IsLetterDraftorUnsent(letterInfo.Method);
					// When Method is empty, the buttons are not reset here.
					if (!string.IsNullOrEmpty(letterInfo.Method))
					{
						if (letterInfo.Method == Constants.METHOD_DRAFT ||
							letterInfo.Method == Constants.METHOD_UNSENT)
							ResetToolBarButton(string.Empty, string.Empty);
						else ResetToolBarButton(letterInfo.Type, letterInfo.ReadOnly);
					}
				}
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
		}

		private void DocumentOpen_ApplicationEvents(Microsoft.Office.Interop.Word.Document doc)
		{
			try
			{
				lock (this)
				{
					UpdateDocumentInfo(doc);
				}
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
		}

		/// <summary>
		/// Prompts before closing a writable mapped letter whose file is newer than its recorded
		/// upload time. Unsaved changes are saved first, so edits always move the write time
		/// forward. No lets the close go ahead, Cancel stops it, and Yes uploads through
		/// SaveBeforeClose.
		/// </summary>
		private void DocumentBeforeClose_ApplicationEvents(Microsoft.Office.Interop.Word.Document doc, ref bool cancel)
		{
			try
			{
				if (!doc.ReadOnly && _Helper.HasLetterInfo(ref doc))
				{
					// If no LetterInfo is found, the reference stays at DateTime.MinValue, so any
					// existing file counts as newer.
					DateTime xmlModifiedDateTime = DateTime.MinValue;
					LetterInfo linfo = _Helper.GetLetterInfo(ref doc);
					if (linfo != null)
						xmlModifiedDateTime = linfo.LastUploadTime;
					if (!doc.Saved)
						doc.Save();
					FileInfo finfo = new System.IO.FileInfo(doc.FullName);
					DateTime finfoModifiedDateTime = finfo.LastWriteTime;
					if (finfoModifiedDateTime > xmlModifiedDateTime)
					{
						DialogResult pressedButton = WMessageBox.Show(ResourceHelper.MSG_BEFORE_CLOSE,
							MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
						if (pressedButton == DialogResult.Yes)
						{
							bool readonlyValue = linfo.ReadOnly.Equals("1");
							int DocSaveButtonCalling = 0;
							// A sent letter that is neither a draft nor blank is saved with
							// calling-button value 1 and forced read-only. Drafts use value 0 and
							// keep their own read-only setting.
							if (!_IsLetterDraft && !_IsBlankDocument && !string.IsNullOrEmpty(linfo.Method))
							{
								DocSaveButtonCalling = 1;
								readonlyValue = true;
							}
							else
							{
								DocSaveButtonCalling = 0;
							}
							_docSession.SetValue(doc, Constants.ATTR_CALLING_BUTTON, DocSaveButtonCalling);
							_Helper.SaveBeforeClose(readonlyValue);
							// The calling-button marker is cleared again so later saves do not
							// inherit it.
							_docSession.SetValue(doc, Constants.ATTR_CALLING_BUTTON, string.Empty);
						}
						else if (pressedButton == DialogResult.No)
							cancel = false;
						else
							cancel = true;
					}
					else
						cancel = false;
				}
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
			finally
			{
				_LogWriter.LogFlush();
			}
		}
		/// <summary>
		/// Re-evaluates the buttons for whichever document is active. Mapped letters use their type
		/// and read-only values, and anything else gets the default profile. The save, print and
		/// email actions also call it directly after they finish.
		/// </summary>
		private void DocumentChange_ApplicationEvents()
		{
			try
			{
				// With no documents open, reading ActiveDocument would throw, so the method
				// returns first.
				if (_ApplicationObject.Documents.Count <= 0)
					return;

				Microsoft.Office.Interop.Word.Document doc =
					_ApplicationObject.ActiveDocument;
				if (doc == null)
					return;
				if (_Helper.HasLetterInfo(ref doc))
				{
					//Read only depending upon auto update value
					LetterInfo letterInfo = _Helper.GetLetterInfo(ref doc);
					ResetToolBarButton(letterInfo.Type, letterInfo.ReadOnly);
				}
				else
					ResetToolBarButton(string.Empty, string.Empty);
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
			finally
			{
				_LogWriter.LogFlush();
			}
		}

		private void Quit_ApplicationEvents()
		{

		}

		#endregion

		#region Form Letter Macro Event Handlers

		/// <summary>
		/// The ribbon getImage callback. The image id must be the numeric value of an
		/// eRibbonButtons member. An unmatched number returns null, and a non-numeric id throws
		/// inside the try, which also returns null.
		/// </summary>
		public stdole.IPictureDisp GetImage(string imageid)
		{
			stdole.IPictureDisp pic = null;
			try
			{
				switch (Convert.ToInt32(imageid))
				{
					case (int)eRibbonButtons.BrowseFieldImage:
						pic = ImageToPictureConverter.ImageToPictureDisp(Resources.browse);
						break;

					case (int)eRibbonButtons.ExpandFieldImage:
						pic = ImageToPictureConverter.ImageToPictureDisp(Resources.expand);
						break;

					case (int)eRibbonButtons.UndoExpandFieldImage:
						pic = ImageToPictureConverter.ImageToPictureDisp(Resources.undo);
						break;

					case (int)eRibbonButtons.InsertFormLetterImage:
						pic = ImageToPictureConverter.ImageToPictureDisp(Resources.insertformletter);
						break;

					case (int)eRibbonButtons.OpenFormLetterImage:
						pic = ImageToPictureConverter.ImageToPictureDisp(Resources.search);
						break;

					case (int)eRibbonButtons.InsertFormLetterHeaderFooterImage:
						pic = ImageToPictureConverter.ImageToPictureDisp(Resources.header);
						break;

					case (int)eRibbonButtons.CreateFormLetterImage:
						pic = ImageToPictureConverter.ImageToPictureDisp(Resources.create);
						break;

					case (int)eRibbonButtons.SaveImage:
						pic = ImageToPictureConverter.ImageToPictureDisp(Resources.save);
						break;

					case (int)eRibbonButtons.SaveAsImage:
						pic = ImageToPictureConverter.ImageToPictureDisp(Resources.save);
						break;

					case (int)eRibbonButtons.SaveAndCloseImage:
						pic = ImageToPictureConverter.ImageToPictureDisp(Resources.save);
						break;

					case (int)eRibbonButtons.LogTraceImage:
						pic = ImageToPictureConverter.ImageToPictureDisp(Resources.logtrace);
						break;

					case (int)eRibbonButtons.EmailLogImage:
						pic = ImageToPictureConverter.ImageToPictureDisp(Resources.email);
						break;

					case (int)eRibbonButtons.RefreshImage:
						pic = ImageToPictureConverter.ImageToPictureDisp(Resources.refresh);
						break;

						case (int)eRibbonButtons.PrintSaveImage :
							pic = ImageToPictureConverter.ImageToPictureDisp(Resources.print);
							break;
							
						case (int)eRibbonButtons.EmailSaveImage :
							pic = ImageToPictureConverter.ImageToPictureDisp(Resources.email);
							break;
							
					#region SmartReportProImages
					case (int)eRibbonButtons.CreateNewReportLetterImage:
						pic = ImageToPictureConverter.ImageToPictureDisp(Resources.insertreportletter);
						break;

					case (int)eRibbonButtons.NewReportFromLocalImage:
						pic = ImageToPictureConverter.ImageToPictureDisp(Resources.insertreportfromlocal);
						break;

					case (int)eRibbonButtons.OpenReportLetterImage:
						pic = ImageToPictureConverter.ImageToPictureDisp(Resources.search);
						break;

					case (int)eRibbonButtons.RunReportImage:
						pic = ImageToPictureConverter.ImageToPictureDisp(Resources.runreport);
						break;
					#endregion
				}
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
			return pic;
		}

		/// <summary>
		/// Resets the merge-code count to zero before browsing, so Undo has nothing to reverse
		/// until the next expansion.
		/// </summary>
		public void BtnInsert_Click_Event(IRibbonControl c)
		{
			try
			{
				if (!_Helper.IsSessionValid(true))
					return;
				_docSession.SetValue(_ApplicationObject.ActiveDocument, 
					Constants.MERGE_CODE_COUNT,0);

				_Helper.SetDocumentSession = this._docSession;
				_Helper.BrowseMergeCodes();
				ResetToolBarButton(string.Empty, string.Empty);
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
			finally
			{
				_LogWriter.LogFlush();
			}
		}

		public void BtnExpand_Click_Event(IRibbonControl c)
		{
			try
			{
				if (!_Helper.IsSessionValid(true))
					return;
				// The count is taken before expanding and stored, so UndoExpandMergeCode knows how
				// many fields to restore. With no merge codes the click does nothing.
				int NoOfMergeCodes = _Helper.GetMergeCodes().Count;
				if (NoOfMergeCodes == 0)
					return;
				_docSession.SetValue(_ApplicationObject.ActiveDocument,
					Constants.MERGE_CODE_COUNT,NoOfMergeCodes);
				_Helper.SetDocumentSession = this._docSession;
				_Helper.ExpandMergeCode();
				ResetToolBarButton(string.Empty, string.Empty);
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
			finally
			{
				_LogWriter.LogFlush();
			}
		}

		/// <summary>
		/// Reverts the expansion and then sets the count to zero, so Undo is disabled after the
		/// reset that follows.
		/// </summary>
		public void BtnUndo_Click_Event(IRibbonControl c)
		{
			try
			{
				UndoExpandMergeCode();
				_docSession.SetValue(_ApplicationObject.ActiveDocument,
					Constants.MERGE_CODE_COUNT, 0);
				ResetToolBarButton(string.Empty, string.Empty);
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
			finally
			{
				_LogWriter.LogFlush();
			}
		}

		public void BtnInsertLetter_Click_Event(IRibbonControl c)
		{
			try
			{
				if (!_Helper.IsSessionValid(true))
					return;
				// If the search returns nothing, the document and buttons are left unchanged.
				SmartObject soResult = _Helper.SearchFormLetter(true, false);
				if (soResult != null)
				{
					// Removes report-letter details before inserting, so the document stops being
					// treated as a report.
					RemoveReportDetail();
					_docSession.SetValue(_ApplicationObject.ActiveWindow.Document,
						Constants.MERGE_CODE_COUNT,0);
					string title = soResult.GetAttrValue(Constants.ATTR_TITLE);
					_docSession.SetValue(_ApplicationObject.ActiveWindow.Document,
						Constants.ATTR_TITLE, title);
					ResetToolBarButton(soResult.GetAttrValue(Constants.ATTR_TYPE),
						soResult.GetAttrValue(Constants.ATTR_DONOT_UPDATE));
				}
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
			finally
			{
				_LogWriter.LogFlush();
			}
		}

		public void BtnOpenLetter_Click_Event(IRibbonControl c)
		{
			try
			{		
				if (!_Helper.IsSessionValid(true))
					return;
				SmartObject soResult = _Helper.SearchFormLetter(false, false);
				if (soResult != null)
				{
					_docSession.SetValue(_ApplicationObject.ActiveDocument,
						Constants.MERGE_CODE_COUNT,0);
					string title = soResult.GetAttrValue(Constants.ATTR_TITLE);
					_docSession.SetValue(_ApplicationObject.ActiveDocument,
						Constants.ATTR_TITLE, title);
						
					ResetToolBarButton(soResult.GetAttrValue(Constants.ATTR_TYPE),
						soResult.GetAttrValue(Constants.ATTR_DONOT_UPDATE));
				}
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
			finally
			{
				_LogWriter.LogFlush();
			}
		}

		public void BtnHeaderFooter_Click_Event(IRibbonControl c)
		{
			try
			{
				if (!_Helper.IsSessionValid(true))
					return;
				_docSession.SetValue(_ApplicationObject.ActiveDocument,
					Constants.MERGE_CODE_COUNT, 0);
				_Helper.AddHeaderFooter();
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);

			}
			finally
			{
				_LogWriter.LogFlush();
			}
		}
		#endregion

		#region Save Macro Event Handlers

		/// <summary>
		/// Calling-button value 0 marks a plain save for the helper. After a successful save, a
		/// letter whose ReadOnly is "1" is locked for reading only. The marker is then cleared and
		/// the buttons refreshed.
		/// </summary>
		public void BtnSave_Click_Event(IRibbonControl c)
		{
			try
			{		
				if (!_Helper.IsSessionValid(true))
					return;
				int buttonName=0;//0 = Save
				_docSession.SetValue(_ApplicationObject.ActiveDocument,
					Constants.ATTR_CALLING_BUTTON, buttonName);
				_Helper.SetDocumentSession = this._docSession;
				Tortaza.SmartOffice.Client.SmartBinder.Util.SmartBinderResult result = _Helper.SaveLetter(false);
						
				//When Letter is being saved then neceassary actions are 
				//taken depending upon read only flag.
				if (result == Tortaza.SmartOffice.Client.SmartBinder.Util.SmartBinderResult.Success)
				{
					Microsoft.Office.Interop.Word.Document doc =
						_ApplicationObject.ActiveWindow.Document;
					LetterInfo li = _Helper.GetLetterInfo(ref doc);
					if (li.ReadOnly.Equals("1"))
						ProtectThisDoc();
				}
				_docSession.SetValue(_ApplicationObject.ActiveDocument, Constants.ATTR_CALLING_BUTTON, string.Empty);
				DocumentChange_ApplicationEvents();
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
			finally
			{
				_LogWriter.LogFlush();
			}
		}

		public void BtnSaveAs_Click_Event(IRibbonControl c)
		{
			try
			{
				if (!_Helper.IsSessionValid(true))
					return;
				int buttonName = 1;//1 = SaveAs
				_docSession.SetValue(_ApplicationObject.ActiveDocument,
					Constants.ATTR_CALLING_BUTTON, buttonName);
				_Helper.SetDocumentSession = this._docSession;
				Microsoft.Office.Interop.Word.Document doc =
					_ApplicationObject.ActiveWindow.Document;
				LetterInfo linfo = _Helper.GetLetterInfo(ref doc);
				// A read-only letter that is protected for form fields or reading only is
				// unprotected and saved first, so Save As can write the document. It is protected
				// again below after a successful save.
				if ((linfo != null) && (Util.ToBool(linfo.ReadOnly)
					&& (doc.ProtectionType == Microsoft.Office.Interop.Word.WdProtectionType.wdAllowOnlyFormFields
					|| doc.ProtectionType == Microsoft.Office.Interop.Word.WdProtectionType.wdAllowOnlyReading)))
				{
					//remove protection for save as
					object password = Constants.Password;
					doc.Unprotect(ref password);
					doc.Save();
				}
				Tortaza.SmartOffice.Client.SmartBinder.Util.SmartBinderResult result = _Helper.SaveLetter(true);
							
				//When Letter is being saved then neceassary actions are 
				//taken depending upon read only flag.
				if (result == Tortaza.SmartOffice.Client.SmartBinder.Util.SmartBinderResult.Success)
				{
					doc = null;
					linfo = null;
					// The active document is fetched again after Save As, because the active
					// window may now hold the newly saved file.
					doc = _ApplicationObject.ActiveWindow.Document;
					linfo = _Helper.GetLetterInfo(ref doc);
					if (linfo.ReadOnly.Equals("1"))
						ProtectThisDoc();
					// After a successful Save As, the letter counts as a draft, so Save stays
					// enabled on the next reset.
					_IsLetterDraft = true;
				}
				_docSession.SetValue(_ApplicationObject.ActiveDocument, Constants.ATTR_CALLING_BUTTON, string.Empty);
				DocumentChange_ApplicationEvents();
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
			finally
			{
				_LogWriter.LogFlush();
			}
		}

		public void BtnSaveClose_Click_Event(IRibbonControl c)
		{
			SaveAndClose();
		}

		#endregion

		#region Print and Email macro handlers

		public void BtnPrintSave_Click_Event(IRibbonControl c)
		{
			PrintAndSave();
		}

		public void BtnEmailSave_Click_Event(IRibbonControl c)
		{
			EmailAndSave();
		}

		public void BtnLogTrace_Click_Event(IRibbonControl c)
		{
			_Helper.OpenLogTrace();
		}

		public void BtnLogEmail_Click_Event(IRibbonControl c)
		{
			_Helper.EmailLogFile();
		}

		/// <summary>
		/// Starts the cache refresh process without waiting for it, then clears local content
		/// through the helper.
		/// </summary>
		public void BtnRefresh_Click_Event(IRibbonControl c)
		{
			//Refreshing Smart Binder cache
			RefreshCache();
			//Cleaning local data
			_Helper.CleanLocalContent();
		}

		#endregion

		#region SmartReportPro Event Handlers
		/// <summary>
		/// After a new report is created, any letter mapping is removed and the session type is set
		/// to ReportLetter. The buttons are then reset with that type.
		/// </summary>
		public void BtnNewReportLetter_Click_Event(IRibbonControl c)
		{
			try
			{
				if (_Helper.CreateNewReportFromScratch())
				{
					Microsoft.Office.Interop.Word.Document doc =
						_ApplicationObject.ActiveDocument;
					_Helper.RemoveLetterInfo(ref doc);
					_docSession.SetValue(doc, Constants.MERGE_CODE_COUNT, 0);
					_docSession.SetValue(doc, 
						Constants.ATTR_TYPE, Convert.ToString((int)(LetterTypes.ReportLetter)));
					ResetToolBarButton(Convert.ToString((int)(LetterTypes.ReportLetter)),
						string.Empty);
				}
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
			finally
			{
				_LogWriter.LogFlush();
			}
		}

		public void BtnNewReportFromLocal_Click_Event(IRibbonControl c)
		{
			try
			{
				if (_Helper.CreateNewReportFromLocal())
				{
					Microsoft.Office.Interop.Word.Document doc =
						_ApplicationObject.ActiveDocument;
					_Helper.RemoveLetterInfo(ref doc);
					_docSession.SetValue(doc, Constants.MERGE_CODE_COUNT, 0);
					_docSession.SetValue(doc,
						Constants.ATTR_TYPE, Convert.ToString((int)(LetterTypes.ReportLetter)));
					ResetToolBarButton(Convert.ToString((int)(LetterTypes.ReportLetter)),
						string.Empty);
				}	
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
			finally
			{
				_LogWriter.LogFlush();
			}
		}
		public void BtnEditReportLetter_Click_Event(IRibbonControl c)
		{
			try
			{
				if (!_Helper.IsSessionValid(true))
					return;
				SmartObject soResult = _Helper.SearchFormLetter(false, true);
				if (soResult != null)
				{
					_docSession.SetValue(_ApplicationObject.ActiveDocument, Constants.MERGE_CODE_COUNT, 0);
					string title = soResult.GetAttrValue(Constants.ATTR_TITLE);
					_docSession.SetValue(_ApplicationObject.ActiveDocument, Constants.ATTR_TITLE, title);

					ResetToolBarButton(soResult.GetAttrValue(Constants.ATTR_TYPE),
						soResult.GetAttrValue(Constants.ATTR_DONOT_UPDATE));
				}
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
			finally
			{
				_LogWriter.LogFlush();
			}
		}	
		public void BtnRunReport_Click_Event(IRibbonControl c)
		{
			LaunchSmartReportPro();
		}
		/// <summary>
		/// Removes stored letter info and the session type only when the active letter's type is a
		/// report letter. Other types and letters with no info are left alone.
		/// </summary>
		public void RemoveReportDetail()
		{
			try
			{
				Microsoft.Office.Interop.Word.Document doc =
					_ApplicationObject.ActiveWindow.Document;
				LetterInfo li = _Helper.GetLetterInfo(ref doc);
				if (li != null)
				{
					if (!string.IsNullOrEmpty(li.Type))
					{
						int docType = Convert.ToInt32(li.Type);
						if (docType == (int)eLetterType.ReportLetter)
						{
							_Helper.RemoveLetterInfo(ref doc);
							_docSession.RemoveKey(doc, Constants.ATTR_TYPE);
						}
					}
				}
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
			finally { }
		}
		#endregion

		#endregion //Application Event Handlers


		/// <summary>
		/// Calling-button value 2. The document is uploaded first and is closed only if that
		/// succeeds. It is closed without saving again, because the save has already happened. When
		/// it was the last document, Word is quit with the Normal template marked saved, so no save
		/// prompt appears.
		/// </summary>
		private void SaveAndClose()
		{
			try
			{
				if (!_Helper.IsSessionValid(true))
					return;
				object missing = System.Reflection.Missing.Value;
				object falseValue = false;
				int buttonName = 2;//2 = Save&Close
				_docSession.SetValue(_ApplicationObject.ActiveDocument, Constants.ATTR_CALLING_BUTTON, buttonName);
				_Helper.SetDocumentSession = this._docSession;
				Tortaza.SmartOffice.Client.SmartBinder.Util.SmartBinderResult doc_result =  _Helper.SaveBeforeClose(false);
				if(doc_result != Tortaza.SmartOffice.Client.SmartBinder.Util.SmartBinderResult.Success)
					return;
				Microsoft.Office.Interop.Word.Document doc =
					_ApplicationObject.ActiveWindow.Document;
				_Helper.UpdateDocumentMap(ref doc, null);
				_docSession.SetValue(_ApplicationObject.ActiveDocument, Constants.ATTR_CALLING_BUTTON, string.Empty);
				doc.Close(ref falseValue, ref missing, ref missing);
				if (_ApplicationObject.Documents.Count == 0)
				{
					_ApplicationObject.NormalTemplate.Saved = true;
					_ApplicationObject.Quit(ref missing, ref missing, ref missing);
				}
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
			finally
			{
				_LogWriter.LogFlush();
			}
		}

		private void PrintThisDoc()
		{
			try
			{
				Microsoft.Office.Interop.Word.Document doc =
					_ApplicationObject.ActiveDocument;
				if (doc == null)
					return;
				object missing = System.Reflection.Missing.Value;
				object append = false;
				object background = true;
				// Background printing is on and append is off. Every other PrintOut argument uses
				// Word's default through Missing.
				doc.PrintOut(ref background, ref append, ref missing, ref missing, ref missing
					, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing
					, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing
					, ref missing);
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
			finally { }

		}

		/// <summary>
		/// Copies the document to a "_copy.docx" file beside it and passes the copy to the helper's
		/// email routine with the contact and subject from the session. For example, "Letter.doc"
		/// becomes "Letter_copy.docx". The copy is deleted after sending.
		/// </summary>
		private void EmailThisDoc()
		{
			try
			{
				Microsoft.Office.Interop.Word.Document doc =
					_ApplicationObject.ActiveDocument;
				if (doc == null)
					return;
				string docName = doc.FullName;
				string copyDocName = docName.Remove(docName.LastIndexOf("."));
				copyDocName += "_copy.docx";
				FileInfo docfile = new FileInfo(docName);
				// CopyTo throws if the copy already exists. That exception is caught below, and no
				// email is sent.
				docfile.CopyTo(copyDocName);
				if (System.IO.File.Exists(copyDocName))
				{
					string contactId = (string)_docSession.GetValue(doc, Constants.ATTR_CONTACTID);
					string EmailSubject = (string)_docSession.GetValue(doc, Constants.ATTR_EMAILSUBJECT);
					_Helper.EmailThisDoc(copyDocName, contactId, EmailSubject);
					System.IO.File.Delete(copyDocName);
				}
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
			finally
			{
				_LogWriter.LogFlush();
			}
		}

		/// <summary>
		/// Printing is refused while unexpanded merge codes remain. The type defaults to
		/// LetterFromOutlook when the letter has no type. That type saves through
		/// SaveLetterForPrintNEmail, and every other type uses SaveLetter(false). The document
		/// prints only after a successful save.
		/// </summary>
		private void PrintAndSave()
		{
			try
			{
				if (!_Helper.IsSessionValid(true))
					return;
				int NoOfMergeCodes = _Helper.GetMergeCodes().Count;
				if (NoOfMergeCodes != 0)
				{
					WMessageBox.Show(ResourceHelper.MSG_EXPAND_MERGECODE,
						MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				int buttonName = 3;//3 = Print
				_docSession.SetValue(_ApplicationObject.ActiveDocument, Constants.ATTR_CALLING_BUTTON, buttonName);
				_Helper.SetDocumentSession = this._docSession;
				Microsoft.Office.Interop.Word.Document doc =
					_ApplicationObject.ActiveWindow.Document;
				LetterInfo li = _Helper.GetLetterInfo(ref doc);
				int docType = (int)eLetterType.LetterFromOutlook;
				if (li != null)
				{
					if (!string.IsNullOrEmpty(li.Type))
						docType = Convert.ToInt32(li.Type);
				}

				Tortaza.SmartOffice.Client.SmartBinder.Util.SmartBinderResult result = (docType == (int)eLetterType.LetterFromOutlook) ? _Helper.SaveLetterForPrintNEmail() : _Helper.SaveLetter(false);

				//When Letter is saved then neceassary actions are
				//taken depending upon read only flag.
				if (result == Tortaza.SmartOffice.Client.SmartBinder.Util.SmartBinderResult.Success)
				{
					PrintThisDoc();
					li = _Helper.GetLetterInfo(ref doc);
					// Only Outlook-origin letters whose ReadOnly is "1" are protected after
					// printing.
					if (li.ReadOnly.Equals("1") && docType == (int)eLetterType.LetterFromOutlook)
						ProtectThisDoc();
					_IsBlankDocument = false;
				}
				_docSession.SetValue(_ApplicationObject.ActiveDocument,
					Constants.ATTR_CALLING_BUTTON, string.Empty);
				DocumentChange_ApplicationEvents();
				_LogWriter.LogException(string.Empty);
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
			finally
			{
				_LogWriter.LogFlush();
			}
		}

		/// <summary>
		/// Follows the same rules as PrintAndSave, with calling-button value 4, but emails a copy
		/// instead of printing.
		/// </summary>
		private void EmailAndSave()
		{
			try
			{
				if (!_Helper.IsSessionValid(true))
					return;
				int NoOfMergeCodes = _Helper.GetMergeCodes().Count;
				if (NoOfMergeCodes != 0)
				{
					WMessageBox.Show(ResourceHelper.MSG_EXPAND_MERGECODE,
						MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				_Helper.SetDocumentSession = this._docSession;
				int buttonName = 4;//4 = Email
				_docSession.SetValue(_ApplicationObject.ActiveDocument, Constants.ATTR_CALLING_BUTTON, buttonName);
				Microsoft.Office.Interop.Word.Document doc =
					_ApplicationObject.ActiveWindow.Document;
				LetterInfo li = _Helper.GetLetterInfo(ref doc);
				int docType = (int)eLetterType.LetterFromOutlook;
				if (li != null)
				{
					if (!string.IsNullOrEmpty(li.Type))
						docType = Convert.ToInt32(li.Type);
				}

				Tortaza.SmartOffice.Client.SmartBinder.Util.SmartBinderResult result = (docType == (int)eLetterType.LetterFromOutlook) ? _Helper.SaveLetterForPrintNEmail() : _Helper.SaveLetter(false);

				//When Letter is saved then neceassary actions are
				//taken depending upon read only flag.
				if (result == Tortaza.SmartOffice.Client.SmartBinder.Util.SmartBinderResult.Success)
				{
					EmailThisDoc();
					li = _Helper.GetLetterInfo(ref doc);
					if (li.ReadOnly.Equals("1") && docType == (int)eLetterType.LetterFromOutlook)
						ProtectThisDoc();
					_IsBlankDocument = false;
				}
				_docSession.SetValue(_ApplicationObject.ActiveDocument,
					Constants.ATTR_CALLING_BUTTON, string.Empty);
				DocumentChange_ApplicationEvents();
				_LogWriter.LogException(string.Empty);
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
			finally
			{
				_LogWriter.LogFlush();
			}
		}

		/// <summary>
		/// Applies read-only protection with the shared password, and skips documents that already
		/// have read-only protection.
		/// </summary>
		private void ProtectThisDoc()
		{
			try
			{
				if (_ApplicationObject.ActiveDocument.ProtectionType != WdProtectionType.wdAllowOnlyReading)
				{
					_ApplicationObject.ActiveDocument.Protect(WdProtectionType.wdAllowOnlyReading, Type.Missing, Constants.Password, Type.Missing, Type.Missing);
				}
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
		}

		/// <summary>
		/// Undoes one step at a time until the document has at least as many mail-merge fields as
		/// were recorded before expansion, or until Undo reports that nothing is left. For example,
		/// with a recorded count of 3, it stops as soon as the field count reaches 3.
		/// </summary>
		private void UndoExpandMergeCode()
		{
			try
			{
				Microsoft.Office.Interop.Word.Document doc =
					_ApplicationObject.ActiveDocument;
				int NoOfMergeCodes = (int)_docSession.GetValue(doc,
					Constants.MERGE_CODE_COUNT);
				if (NoOfMergeCodes <= 0)
					return;
				object Count = 1;
				//Undo the expansion until all merge codes return.
				while (doc.Undo(ref Count))
				{
					if (doc.MailMerge.Fields.Count >= NoOfMergeCodes)
						break;
				}
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
			finally
			{
			}
		}
		
		/// <summary>
		/// Caches the version: any value of zero or less means it is not resolved yet. Util is
		/// tried first and the helper second. A non-numeric version throws inside the try and
		/// leaves the cache at zero.
		/// </summary>
		private void GetSOVersion()
		{
			try
			{
				if(_SOVersion <= 0)
				{
					string tempVersion = Util.GetSOVersion();
					if(string.IsNullOrEmpty(tempVersion))
						tempVersion=_Helper.SOVersion;
					if (!string.IsNullOrEmpty(tempVersion))
						_SOVersion = Convert.ToInt32(tempVersion);
				}
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
		}

		/// <summary>
		/// Method values "13" and "14", and an empty or null Method, count as draft. Every other
		/// value counts as not a draft.
		/// </summary>
		private void IsLetterDraftorUnsent(string Method)
		{
			try
			{
				if ((Method == "13" || Method == "14") 
					|| string.IsNullOrEmpty(Method))
					_IsLetterDraft = true;
				else _IsLetterDraft = false;
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
			finally { }
		}
		
		private void RefreshCache()
		{
			try
			{
				// The updater is expected in "Common Files" under the parent of the assembly path,
				// and it is started with the "-rc" argument only if the file exists.
				string soupdaterPath = System.IO.Path.Combine(Directory.GetParent(Util.GetAssemblyPath()).FullName,
					"Common Files", "SOUpdater.exe");
				_LogWriter.LogException("SOUpdater called : " + soupdaterPath);
				if (File.Exists(soupdaterPath))
				{
					System.Diagnostics.Process p = new System.Diagnostics.Process();
					p.EnableRaisingEvents = true;
					p.StartInfo.FileName = soupdaterPath;
					p.StartInfo.Arguments = "-rc";
					p.StartInfo.UseShellExecute = true;
					p.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
					p.Start();
				}
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
		}
		
		/// <summary>
		/// Starts the bridge executable only when the helper reports no active server and the HKCU
		/// launch flag converts to true. The executable is looked for in the folder of the file
		/// registered for the SBDXOLink ProgId.
		/// </summary>
		private void LaunchSBDXO()
		{
			try
			{	
				if(!_Helper.IsServerActive())
				{
					object value = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetRegValue(
						Microsoft.Win32.Registry.CurrentUser, Constants.RegPath_SODI, Constants.RegKey_Launch_SBDXO_With_Office);
					if (value != null && Tortaza.SmartOffice.Client.SmartOfficeClientLib.Converter.ToBool((string)value))
					{
						string sboffice = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetPathFromProgid("SmartOffice.SBDXOLink");
						FileInfo fi = new FileInfo(sboffice);
						sboffice = Path.Combine(fi.Directory.FullName, "SmartBridgeDXO.exe");
						_LogWriter.LogException("SmartBridgeDXO called : " + sboffice);
						if (File.Exists(sboffice))
							System.Diagnostics.Process.Start(sboffice);
					}	
				}	
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
		}
		
		private void LaunchSmartReportPro()
		{	
			try
			{
					// The report executable is expected in the same folder as this add-in's
					// assembly. If it is missing, only a log entry is written.
					string location = System.Reflection.Assembly.GetExecutingAssembly().Location;
					FileInfo fi = new FileInfo(location);
					string reportPro = Path.Combine(fi.Directory.FullName, "SmartReportPro.exe");
					if(File.Exists(reportPro))
						System.Diagnostics.Process.Start(reportPro);
					else _LogWriter.LogException("File not found : " + reportPro);
			}
			catch (Exception ex)
			{
				_LogWriter.LogException(ex);
			}
		}
	}
}
