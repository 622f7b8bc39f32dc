/*
 * Keeps one SmartAnalyzer record per office and user on the server by building XML requests from
 * templates and sending them. The constructor derives the record id from SIHelper's office and
 * user ids. ClearOldRecords searches the user's records and deletes every one whose id differs.
 * GetSearchRequest looks up the current record, while GetInsertRequest and GetUpdateRequest first
 * gather machine details into the fields and then write them into a template. Every template comes
 * from the SiRequests resource through GetRequestByID. RunSystemCheck must fill the fields before
 * GenerateRequest reads them, and both public generators call them in that order. Failures are
 * logged and give an empty string rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Tortaza.SmartOffice.Client.SmartOfficeAnalyzer
{
	internal class SAUpdater
	{
		/// <summary>
		/// Machine details are set by RunSystemCheck and read by GenerateRequest; they stay empty
		/// or false until the first check runs.
		/// </summary>
		private bool _ISIEDEFAULT;

		private bool _WINDOWSADMINRIGHT;

		/// <summary>
		/// Office id and user id joined with no separator; with office 12 and user 34 this is 1234.
		/// It is sent as the analyzer id only on insert.
		/// </summary>
		private string _SmartAnalyzerId = string.Empty;

		/// <summary>
		/// Full record id, e.g. SmartAnalyzer.12.1234, used to find and update the current record
		/// and to spare it from cleanup.
		/// </summary>
		private string _SmartAnalyzerIdStr = string.Empty;

		private string _OPERATINGSYSTEM = string.Empty;

		private string _MSDOTNETFWVERSION = string.Empty;

		private string _MSWORDPATH = string.Empty;

		private string _MSWORDVERSION = string.Empty;

		private string _MSEXCELPATH = string.Empty;

		private string _MSEXCELVERSION = string.Empty;

		private string _OUTLOOKPATH = string.Empty;

		private string _OUTLOOKVERSION = string.Empty;

		private string _SOUTILITYVERSION = string.Empty;

		private string _IEVERSION = string.Empty;

		private string _REPORTDATE = string.Empty;

		public SAUpdater()
		{
			_SmartAnalyzerId = string.Format("{0}{1}", SIHelper.Instance.SOOfficeId, SIHelper.Instance.SOUserId);
			_SmartAnalyzerIdStr = string.Format("SmartAnalyzer.{0}.{1}", SIHelper.Instance.SOOfficeId, _SmartAnalyzerId);
		}

		public void ClearOldRecords()
		{
			try
			{
				Util.LogMessage("Checking for old SmartAnalyzer entries.");
				// The count-search template is filled with the user's text id, so the response
				// lists the SmartAnalyzer records of this user.
				string requestById = GetRequestByID(Constants.REQUESTID_SMARTANALYZER_SEARCH_COUNT);
				requestById = string.Format(requestById, SIHelper.Instance.SOUserIdTxt);
				Util.LogMessage(requestById, reformatxml: true);
				string requestFile = Util.GetRequestFile(requestById);
				string text = SIHelper.Instance.SendFile(requestFile, string.Empty);
				Util.LogMessage(Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.RemoveSOJSessionInfo(text), reformatxml: true);
				List<string> list = new List<string>();
				// Ids are read only from a response whose _status is OK; any other response leaves
				// the list empty and the method returns without deleting.
				if (Util.CheckResponse(text))
				{
					// A SmartAnalyzer element without an id attribute makes Value throw; the catch
					// logs it and the cleanup ends there.
					IEnumerable<string> enumerable = from rec in XDocument.Parse(text).Descendants("SmartAnalyzer")
						select rec.Attribute("id").Value;
					if (enumerable != null)
					{
						list = enumerable.ToList();
					}
				}
				if (list.Count <= 0)
				{
					return;
				}
				StringBuilder stringBuilder = new StringBuilder();
				foreach (string item in list)
				{
					// The current record is kept; every other id becomes one line of the delete
					// body, e.g. <SmartAnalyzer id="SmartAnalyzer.12.99"/>.
					if (!item.Equals(_SmartAnalyzerIdStr))
					{
						stringBuilder.AppendLine($"<SmartAnalyzer id=\"{item}\"/>");
					}
				}
				// When the only record found is the current one, the builder stays empty and no
				// delete request is sent.
				if (stringBuilder.Length > 0)
				{
					Util.LogMessage("Cleaning old SmartAnalyzer entries.");
					requestById = GetRequestByID(Constants.REQUESTID_SMARTANALYZER_DELETE);
					// All stale ids go into the single {0} slot of the delete template, so one
					// request removes them together.
					requestById = string.Format(requestById, stringBuilder.ToString());
					Util.LogMessage(requestById, reformatxml: true);
					requestFile = Util.GetRequestFile(requestById);
					text = SIHelper.Instance.SendFile(requestFile, string.Empty);
					Util.LogMessage(Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.RemoveSOJSessionInfo(text), reformatxml: true);
				}
			}
			catch (Exception ex)
			{
				Util.LogException(ex);
			}
		}

		public string GetSearchRequest()
		{
			string result = string.Empty;
			try
			{
				// Fills the search template with the full record id; if the template lookup fails,
				// formatting the empty string gives an empty request.
				result = string.Format(GetRequestByID(Constants.REQUESTID_SMARTANALYZER_SEARCH), _SmartAnalyzerIdStr);
			}
			catch (Exception ex)
			{
				Util.LogException(ex);
			}
			return result;
		}

		public string GetInsertRequest()
		{
			string result = string.Empty;
			try
			{
				// The check must come first, because GenerateRequest only copies the fields that
				// it fills.
				RunSystemCheck();
				result = GenerateRequest(insert: true);
			}
			catch (Exception ex)
			{
				Util.LogException(ex);
			}
			return result;
		}

		public string GetUpdateRequest()
		{
			string result = string.Empty;
			try
			{
				RunSystemCheck();
				result = GenerateRequest(insert: false);
			}
			catch (Exception ex)
			{
				Util.LogException(ex);
			}
			return result;
		}

		private string GetRequestByID(string requestid)
		{
			string result = string.Empty;
			try
			{
				// Single throws when there is no request element, or more than one, under the
				// SIRequest elements with this id; the catch logs it and the caller gets an empty
				// string.
				result = (from el in XDocument.Parse(Resources.SiRequests).Descendants("SIRequest")
					where (string)el.Attribute("id") == requestid
					select el).Descendants("request").Single().ToString();
			}
			catch (Exception ex)
			{
				Util.LogException(ex);
			}
			return result;
		}

		private string GenerateRequest(bool insert)
		{
			string result = string.Empty;
			try
			{
				// Only the update template is formatted with the record id; the insert template is
				// parsed as it is.
				string text = GetRequestByID(insert ? Constants.REQUESTID_SMARTANALYZER_INSERT : Constants.REQUESTID_SMARTANALYZER_UPDATE);
				if (!insert)
				{
					text = string.Format(text, _SmartAnalyzerIdStr);
				}
				// An empty template from a failed lookup fails to parse here, so the method
				// returns an empty string.
				XDocument xDocument = XDocument.Parse(text);
				// Only the first SmartAnalyzer element in the template receives the values.
				XElement xElement = (from rec in xDocument.Descendants("SmartAnalyzer")
					select rec).FirstOrDefault();
				Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(xElement, Constants.SMARTANALYZER.COL_ReportDate, _REPORTDATE);
				Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(xElement, Constants.SMARTANALYZER.COL_OperatingSystem, _OPERATINGSYSTEM);
				Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(xElement, Constants.SMARTANALYZER.COL_MSDotNetFWVersion, _MSDOTNETFWVERSION);
				Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(xElement, Constants.SMARTANALYZER.COL_MSWordVersion, _MSWORDVERSION);
				Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(xElement, Constants.SMARTANALYZER.COL_MSWordPath, _MSWORDPATH);
				Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(xElement, Constants.SMARTANALYZER.COL_MSExcelVersion, _MSEXCELVERSION);
				Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(xElement, Constants.SMARTANALYZER.COL_MSExcelPath, _MSEXCELPATH);
				Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(xElement, Constants.SMARTANALYZER.COL_OutLookVersion, _OUTLOOKVERSION);
				Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(xElement, Constants.SMARTANALYZER.COL_OutLookPath, _OUTLOOKPATH);
				Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(xElement, Constants.SMARTANALYZER.COL_SOUtilityVersion, _SOUTILITYVERSION);
				Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(xElement, Constants.SMARTANALYZER.COL_IEVersion, _IEVERSION);
				// Booleans are sent as 1 or 0.
				Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(xElement, Constants.SMARTANALYZER.COL_IsIEDefault, _ISIEDEFAULT ? "1" : "0");
				Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(xElement, Constants.SMARTANALYZER.COL_WindowsAdminRight, _WINDOWSADMINRIGHT ? "1" : "0");
				Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(xElement, Constants.SMARTANALYZER.COL_AlphaNum1, Tortaza.SmartOffice.Client.SmartOfficeClientLib.SystemInfo.GetInstalledAntivirus());
				// Resolution is the primary screen's width and height joined by x, e.g. 1920x1080.
				System.Drawing.Rectangle bounds = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
				Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(xElement, Constants.SMARTANALYZER.COL_MonitorResolution, $"{bounds.Width}x{bounds.Height}");
				// The domain user and machine name are added only when this setting is checked.
				if (SIHelper.Instance.IsSASettingChecked)
				{
					Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(xElement, Constants.SMARTANALYZER.COL_AlphaNum2, Environment.UserDomainName + "\\" + Environment.UserName);
					Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(xElement, Constants.SMARTANALYZER.COL_ComputerName, Environment.MachineName);
				}
				// Identity fields are written only for a new record; an update reaches its record
				// through the id already formatted into the template.
				if (insert)
				{
					Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(xElement, Constants.SMARTANALYZER.COL_AnalyzerID, _SmartAnalyzerId);
					Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(xElement, Constants.SMARTANALYZER.COL_OfficeID, SIHelper.Instance.SOOfficeId);
					Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(xElement, Constants.SMARTANALYZER.COL_UserID, $"User.{SIHelper.Instance.SOOfficeId}.{SIHelper.Instance.SOUserId}");
				}
				// Empty elements are pruned from the whole document before it is serialized.
				Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.RemoveEmptyElements(xDocument.Root);
				result = xDocument.ToString();
			}
			catch (Exception ex)
			{
				Util.LogException(ex);
			}
			return result;
		}

		private void RunSystemCheck()
		{
			try
			{
				// Each lookup runs in turn. If one throws, the catch logs it and the later fields
				// keep their previous values, which are empty on the first run.
				_SOUTILITYVERSION = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetInstalledMSIVersion("Tortaza Inc", "SmartOffice Desktop Integrations");
				_OPERATINGSYSTEM = Tortaza.SmartOffice.Client.SmartOfficeClientLib.SystemInfo.GetOSInfo();
				_MSDOTNETFWVERSION = Tortaza.SmartOffice.Client.SmartOfficeClientLib.SystemInfo.GetDotNetFrameworkVersion();
				_MSWORDPATH = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetPathFromProgid("Word.Application");
				_MSWORDVERSION = Tortaza.SmartOffice.Client.SmartOfficeClientLib.SystemInfo.GetWordVersion();
				_MSEXCELPATH = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetPathFromProgid("Excel.Application");
				_MSEXCELVERSION = Tortaza.SmartOffice.Client.SmartOfficeClientLib.SystemInfo.GetExcelVersion();
				_OUTLOOKPATH = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetPathFromProgid("Outlook.Application");
				_OUTLOOKVERSION = Tortaza.SmartOffice.Client.SmartOfficeClientLib.SystemInfo.GetOutlookVersion();
				_IEVERSION = Tortaza.SmartOffice.Client.SmartOfficeClientLib.SystemInfo.GetIEVersion();
				// Internet Explorer counts as the default browser when the default browser path
				// contains iexplore.exe in any letter case.
				_ISIEDEFAULT = Tortaza.SmartOffice.Client.SmartOfficeClientLib.SystemInfo.GetDefaultBrowserPath().ToLower().Contains("iexplore.exe");
				_WINDOWSADMINRIGHT = Tortaza.SmartOffice.Client.SmartOfficeClientLib.SystemInfo.IsUserInAdministratorsGroup();
				// The report time is taken in UTC and written with the invariant culture as
				// year-month-day and 24-hour time.
				_REPORTDATE = DateTime.Now.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
			}
			catch (Exception ex)
			{
				Util.LogException(ex);
			}
		}
	}
}
