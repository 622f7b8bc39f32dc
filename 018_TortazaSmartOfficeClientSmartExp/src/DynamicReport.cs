/*
 * Exports a server-side dynamic report to an Excel workbook and opens it. Run reads the report id
 * and format flag from the input XML, finds the report object on the server, and downloads its
 * linked template or creates a blank one. It then asks for runtime filter values when the report
 * requires them, and pages through the report data, merging every page into one XDocument kept in
 * _ReportDataDoc. That document is saved as an XML copy in a temp folder and passed to
 * ExcelHelper, which fills the template file; Run then launches that file. Most failures are
 * logged and swallowed, so callers see empty or null results rather than exceptions.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Windows.Forms;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;

using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Collections.Generic;
using Tortaza.SmartOffice.Client.SmartExportPro.Constants;
using Tortaza.SmartOffice.Client.AsposeLibEx;
using SIRequestResponse = Tortaza.SmartOffice.Client.SmartOfficeClientLib.SIRequestStatus;
namespace Tortaza.SmartOffice.Client.SmartExportPro
{
	/// <summary>
	/// Run fills these fields in a fixed order: the id and format flag first, then the sheet name
	/// and template id from the report, then the template path, and last the merged report data.
	/// </summary>
	class DynamicReport
	{
		#region Private Members
		private bool _FormattedReport;
		/// <summary>
		/// Stays null unless DownloadReportData merged at least one non-empty page; Run checks it
		/// to choose between the error box and the export.
		/// </summary>
		private XDocument _ReportDataDoc;
		private SIHelper _SIHelper = SIHelper.Instance;
		private string _DynReportID = string.Empty;
		private string _SheetName = string.Empty;
		/// <summary>
		/// Empty when the report has no linked template; its emptiness decides whether ExcelHelper
		/// writes into an existing template and whether the file is repaired afterwards.
		/// </summary>
		private string _TemplateId = string.Empty;
		private string _TemplateFile = string.Empty;
		#endregion

		#region Public Methods
		public DynamicReport()
		{ }

		/// <summary>
		/// The input root must carry id and format attributes; a missing one makes Attribute return
		/// null, the .Value access throws, and the catch only logs it.
		/// </summary>
		public void Run(string inputxml)
		{
			try
			{
				XDocument xdoc = XDocument.Parse(inputxml);
				_DynReportID = xdoc.Root.Attribute("id").Value;
				_FormattedReport = Converter.ToBool(xdoc.Root.Attribute("format").Value);

				//Searching the report
				Util.ProgressBar.Start(ResourceHelper.MSG_PBAR_DOWNLOADING_DETAILS);
				// A null result covers a failed request, an empty search and an exception alike.
				SmartObject report = SearchReport();
				if (report == null)
				{
					Util.ProgressBar.End();
					MessageBox.Show(new Form() { TopMost = true, TopLevel = true }, ResourceHelper.MSG_INVALID_SSEXPORT, ResourceHelper.APPNAME + ResourceHelper.APPNAME_DYNAMIC_REPORT, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				//Extract data from the report object
				_SheetName = report.GetAttrValue("Name");
				// The sheet name must be a valid file name because DownloadTemplate also uses it
				// to name a new blank template.
				SmartOfficeClientLib.Util.MakeValidFileName(ref _SheetName);
				_TemplateId = report.GetAttrValue("ImageID");
				// Must come after _TemplateId and _SheetName are set, since DownloadTemplate reads
				// both.
				_TemplateFile = DownloadTemplate();

				//Runtime Filter
				RuntimeFilterUserInput(ref report);

				//Download template, Runtime filter...
				DownloadReportData(report);
				if (_ReportDataDoc == null)
				{
					Util.ProgressBar.End();
					MessageBox.Show(new Form() { TopMost = true, TopLevel = true }, ResourceHelper.MSG_INVALID_SSEXPORT, ResourceHelper.APPNAME + ResourceHelper.APPNAME_DYNAMIC_REPORT, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					// A random five-character subfolder keeps each run's XML copy apart from
					// earlier runs.
					string tempdir = Path.Combine(Util.GetTempDirectory(EnumInfo.eDirectoryType.DOWNLOAD), SmartOfficeClientLib.Util.GetUniqueString(5));
					if (!Directory.Exists(tempdir))
						Directory.CreateDirectory(tempdir);
					// The XML copy takes the template's base name, e.g. template Sales_ab12c.xlsx
					// gives Sales_ab12c.xml.
					File.WriteAllText(Path.Combine(tempdir, Path.GetFileNameWithoutExtension(_TemplateFile) + ".xml"), _ReportDataDoc.ToString());

					Util.ProgressBar.Start(ResourceHelper.MSG_PBAR_GENERATING_EXCEL);
					bool UseExistingTemplate = !string.IsNullOrEmpty(_TemplateId);
					ExcelHelper excel = new ExcelHelper();
					excel.WriteDataToExcel(_ReportDataDoc.ToXmlDocument(), _SheetName, _FormattedReport, UseExistingTemplate, _TemplateFile);

					if (UseExistingTemplate)
					{
						excel.RepairExcelFile(_TemplateFile);
					}
				}
				Util.ProgressBar.End();
				// Runs on both branches, so the template file is opened even after the error box
				// when no data arrived.
				Util.LaunchFile(_TemplateFile);
			}
			catch (Exception ex)
			{
				Util.LogException(ex);
			}
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Sends the search request with _DynReportID filled in and returns the first match, or
		/// null on a failed status, an empty result or an exception.
		/// </summary>
		private SmartObject SearchReport()
		{
			SmartObject oSO = null;
			try
			{
				System.Xml.XmlNode oNode = _SIHelper.GetRequestXML(SIRequestResponseIds.SEARCH_REPORT);
				Xml.SetNodeValue(oNode, "search/object/DynReport/@id", _DynReportID);
				string requestxml = oNode.OuterXml;

				SmartObjectArray soa = new SmartObjectArray("");
				SIRequestResponse eStatus = this._SIHelper.SendRequest(requestxml, SIRequestResponseIds.SEARCH_REPORT, ref soa);
				if (eStatus.Status == SIRequestStatus.eStatus.SUCCESS && !SmartObjectArray.IsNullOrEmpty(soa))
				{
					oSO = soa.GetAt(0);
				}
			}
			catch (Exception ex)
			{
				Util.LogException(ex);
			}
			return oSO;
		}

		/// <summary>
		/// Makes sure the documents folder exists, then tries to fetch the linked template's base64
		/// content. With no template id, or when the download yields nothing, it saves a blank xlsx
		/// named from the sheet name plus a unique suffix. It returns an empty string only if that
		/// step fails as well.
		/// </summary>
		private string DownloadTemplate()
		{
			string templatefile = string.Empty;
			try
			{
				//Document folder create
				string docfolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Globals.DOCUMENTS_FOR_SMARTOFFICE, Globals.APP_NAME);
				if (!Directory.Exists(docfolder))
					Directory.CreateDirectory(docfolder);

				if (!string.IsNullOrEmpty(_TemplateId))
				{
					try
					{
						Util.LogMessage("Downloading linked template.");
						Util.ProgressBar.SetText(ResourceHelper.MSG_PBAR_DOWNLOADING_TEMPLATE);
						//Download attached image from SDR
						System.Xml.XmlNode oNode = _SIHelper.GetRequestXML(SIRequestResponseIds.GET_IMAGE_DATA);
						Xml.SetNodeValue(oNode, "search/object/Image/@id", _TemplateId);
						SmartObjectArray soa = new SmartObjectArray("");
						SIRequestResponse eStatus = this._SIHelper.SendRequest(oNode.OuterXml, SIRequestResponseIds.GET_IMAGE_DATA, ref soa);
						if (eStatus.Status == SIRequestStatus.eStatus.SUCCESS && !SmartObjectArray.IsNullOrEmpty(soa))
						{
							SmartObject oReAtt = soa.GetAt(0);
							string mimetype = oReAtt.GetAttrValue(XMLTags.MimeType);
							string virtualpath = oReAtt.GetAttrValue(XMLTags.URL);
							string filename = oReAtt.GetAttrValue(XMLTags.Description);
							string imagedata = oReAtt.GetAttrValue(XMLTags.ImageData);

							filename = Util.GetFileName(virtualpath, filename, mimetype);
							FileInfo finfo = new FileInfo(filename);
							// Puts a unique suffix before the extension, e.g. Report.xlsx becomes
							// Report_x1y2z.xlsx.
							filename = filename.Replace(finfo.Extension, string.Format("_{0}{1}", SmartOfficeClientLib.Util.GetUniqueString(5), finfo.Extension));
							string filepath = Path.Combine(docfolder, filename);

							// Any existing file is deleted first, with errors ignored, because
							// FileMode.OpenOrCreate would otherwise keep the trailing bytes of a
							// longer old file.
							if (File.Exists(filepath))
							{
								try
								{
									File.Delete(filepath);
								}
								catch (Exception)
								{}
							}

							// The decoded bytes are written as they are.
							byte[] imgByte = Convert.FromBase64String(imagedata);

							// Zero decoded bytes leave templatefile empty, so the fallback below
							// creates a blank workbook.
							if (imgByte.Length > 0)
							{
								FileStream fstream = new FileStream(filepath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
								if (fstream != null)
								{
									fstream.Write(imgByte, 0, imgByte.Length);
									fstream.Flush();
									fstream.Close();

									templatefile = filepath;
								}
							}
						}
					}
					catch (Exception ex)
					{
						Util.LogException(ex);
					}
					if (string.IsNullOrEmpty(templatefile))
						Util.LogMessage("Fail to download template from server, or Image data is empty.");
				}

				//If still don't have the template, create a new one
				if (string.IsNullOrEmpty(templatefile))
				{
					if (string.IsNullOrEmpty(_TemplateId))
						Util.LogMessage("Report does not have any linked template.");

					Util.LogMessage("Creating new template file.");
					string newfile = Path.Combine(docfolder, string.Format("{0}_{1}.xlsx", _SheetName, SmartOfficeClientLib.Util.GetUniqueString(5)));
					Workbook workbook = new Workbook();
					workbook.Save(newfile, Workbook.eSaveFormat.Xlsx);
					templatefile = newfile;
				}
			}
			catch (Exception ex)
			{
				Util.LogException(ex);
			}
			return templatefile;
		}

		/// <summary>
		/// To ask user for the filtering data before executing the report.
		/// </summary>
		/// <param name="objReport">Report's Data</param>
		private void RuntimeFilterUserInput(ref SmartObject objReport)
		{
			try
			{
				// An RTOPTION value of 1 means the report asks for filter input. An empty value
				// counts as 0, and a non-numeric value throws and is logged.
				string RuntimeOption = objReport.GetAttrValue(Report.RTOPTION);
				int Result = string.IsNullOrEmpty(RuntimeOption) ? 0 : Convert.ToInt32(RuntimeOption);
				if (Result == 1)
				{
					Util.ProgressBar.SetText(ResourceHelper.MSG_PBAR_DOWNLOADING_FILTER);
				
					//Get report filter's data
					System.Xml.XmlNode oNode = _SIHelper.GetRequestXML(SIRequestResponseIds.GET_FILTER_DETAILS);
					Xml.SetNodeValue(oNode, "method/DynamicReportFilterDetail/reportId", objReport.Id);
					SmartObjectArray soOut = new SmartObjectArray("");
					SIRequestResponse eStatus = this._SIHelper.SendRequest(oNode.OuterXml, SIRequestResponseIds.GET_FILTER_DETAILS, ref soOut);

					// On success the returned filter's FILTERDATA replaces the report's; on
					// failure the report's filter is cleared, so an empty runtime filter is sent
					// with the data requests.
					if (eStatus.Status == SIRequestStatus.eStatus.SUCCESS)
					{
						SmartObject oOutValue = soOut.GetAt(0);
						if (!SmartObject.IsNull(oOutValue))
						{
							// The report name is copied onto the filter object so the dialog can
							// show it.
							string name = objReport.GetAttrValue("Name");
							oOutValue.SetAttrValue("Name", name);
							ProcessRuntimeFilter(ref oOutValue);

							string filterdata = oOutValue.GetAttrValue(Report.FILTERDATA);
							objReport.SetAttrValue(Report.FILTERDATA, filterdata);
						}
					}
					else
					{
						objReport.SetAttrValue(Report.FILTERDATA, string.Empty);
					}
				}
			}
			catch (Exception ex)
			{
				Util.LogException(ex);
			}
		}

		/// <summary>
		/// Strips the CDATA markers and skips the dialog when the filter XML has no element nodes;
		/// an empty filter string still shows the dialog. Only OK writes the edited filter back,
		/// rewrapped in CDATA, so Cancel keeps the server's default.
		/// </summary>
		private void ProcessRuntimeFilter(ref SmartObject oSmartObject)
		{
			try
			{
				//Extract default filter data
				string repname = oSmartObject.GetAttrValue("Name");
				string filterdata = oSmartObject.GetAttrValue(Report.FILTERDATA);
				filterdata = filterdata.Replace("<![CDATA[", "");
				filterdata = filterdata.Replace("]]>", "");

				//Prompt User UI Form
				if (!string.IsNullOrEmpty(filterdata))
				{
					XmlDocument xdoc = new XmlDocument();
					xdoc.LoadXml(filterdata);
					if (xdoc.GetElementsByTagName("element").Count == 0)
						return;
				}

				// The progress bar is ended before the modal filter dialog is shown.
				Util.ProgressBar.End();
				Form_FilterList frm = new Form_FilterList();
				frm.ReportName = repname;
				frm.FilterData = filterdata;
				if (frm.ShowDialog() == DialogResult.OK)
				{
					filterdata = string.Format("<![CDATA[{0}]]>", frm.FilterData);
					oSmartObject.SetAttrValue(Report.FILTERDATA, filterdata);
				}
			}
			catch (Exception ex)
			{
				Util.LogException(ex);
			}
		}

		/// <summary>
		/// Requests pages 0, 1, 2 and so on with the same runtime filter while the reply says more,
		/// and hands each page's data to ReadData. For example, replies with more set to true,
		/// true, false give three requests, for pages 0 to 2.
		/// </summary>
		private void DownloadReportData(SmartObject oReport)
		{
			try
			{
				XDocument xdoc = null;
				string runtimefilter = oReport.GetAttrValue(Report.FILTERDATA);
				int pageno = 0;
				bool more = false;
				string searchid = string.Empty;

				do
				{
					if (pageno == 0)
						Util.ProgressBar.SetText(ResourceHelper.MSG_PBAR_DOWNLOADING_DATA);
					else
						Util.ProgressBar.SetText(string.Format("{0} [page {1}]", ResourceHelper.MSG_PBAR_DOWNLOADING_DATA, pageno + 1));

					//Get report data with runtime filter
					System.Xml.XmlNode oNode = _SIHelper.GetRequestXML(SIRequestResponseIds.GET_REPORT_DATA);
					Xml.SetNodeValue(oNode, "method/DynamicReport/reportName", oReport.Id);
					Xml.SetNodeValue(oNode, "method/DynamicReport/pageNo", pageno.ToString());
					Xml.SetNodeInnerXml(oNode, "method/DynamicReport/runtimefilter", runtimefilter, false);
					// The first request has more false, so it sends no searchKey; later requests
					// reuse the searchid from the previous reply.
					if (more)
						Xml.SetNodeValue(oNode, "method/DynamicReport/searchKey", searchid);

					SmartObjectArray soOut = new SmartObjectArray("");
					SIRequestResponse eStatus = this._SIHelper.SendRequest(oNode.OuterXml, SIRequestResponseIds.GET_REPORT_DATA, ref soOut);
					if (eStatus.Status == SIRequestStatus.eStatus.SUCCESS)
					{
						// A successful but empty reply ends paging.
						more = false;
						// A successful reply with nothing in it ends paging.
						if (!SmartObjectArray.IsNullOrEmpty(soOut))
						{
							SmartObject oSchema = soOut.GetAt(0);
							more = TortazaExtensions.ToBool(oSchema.GetAttrValue("more"));
							searchid = oSchema.GetAttrValue("searchid");

							string data = oSchema.GetAttrValue("data");
							ReadData(ref xdoc, data);
						}
					}
					else
					{
						Util.LogMessage("Error downloading report data.");
						more = false;
					}
					// The page number rises only after the request, so the progress text shows
					// page 2 for pageno 1.
					pageno++;
				} while (more == true);

				// Only a non-null merged document is stored, as a copy, so _ReportDataDoc stays
				// null when no page had data.
				if (xdoc != null)
					this._ReportDataDoc = new XDocument(xdoc);
			}
			catch (Exception ex)
			{
				Util.LogException(ex);
			}
		}

		/// <summary>
		/// The first non-empty page becomes the whole document, and later pages add only their row
		/// elements after the last row under the first rows element. An empty data string is
		/// ignored, and a parse error is logged and that page is dropped.
		/// </summary>
		private void ReadData(ref XDocument xdoc, string data)
		{
			try
			{
				if (string.IsNullOrEmpty(data))
					return;

				if (xdoc == null)
				{
					xdoc = XDocument.Parse(data);
				}
				else
				{
					XElement xsource = xdoc.Descendants("rows").First();
					XDocument xtemp = XDocument.Parse(data);
					foreach (XElement rowNode in xtemp.Root.Descendants("row"))
					{
						// Last throws when the first page had no row under rows; the catch then
						// drops the rest of the page.
						xsource.Descendants("row").Last().AddAfterSelf(rowNode);
					}
				}
			}
			catch (Exception ex)
			{
				Util.LogException(ex);
			}
		}

		/// <summary>
		/// For .xls or .xlt files, opens the workbook, saves it beside the original as xlsx or
		/// xltx, deletes the original and returns the new path. Any other extension returns the
		/// input path unchanged, as does a failed conversion.
		/// </summary>
		private string CheckAndConvert(string filepath)
		{
			string tempfile = filepath;
			try
			{
				//Checking for older excel file
				bool isOlderFormat = false;
				FileInfo fi = new FileInfo(tempfile);
				string Extn = fi.Extension.ToLower();

				Workbook.eSaveFormat newformat = Workbook.eSaveFormat.Auto;
				switch (Extn)
				{
					case ".xls":
						isOlderFormat = true;
						newformat = Workbook.eSaveFormat.Xlsx;
						break;
					case ".xlt":
						isOlderFormat = true;
						newformat = Workbook.eSaveFormat.Xltx;
						break;
				}

				//Convert to new version excel
				if (isOlderFormat)
				{
					// The new extension comes from the enum name, e.g. report.xls becomes
					// report.Xlsx.
					string newfile = tempfile.Replace(Extn, "." + newformat.ToString());

					Workbook xconv = new Workbook();
					xconv.Open(tempfile);
					xconv.Save(newfile, newformat);

					tempfile = newfile;
					fi.Delete();

					//Get the original filename
					int iStart = tempfile.LastIndexOf("_");
					int iEnd = tempfile.LastIndexOf(".");
					string origfile = tempfile.Substring(0, iStart) + tempfile.Substring(iEnd);

					//Set the mimetype
					string mime = Registry.GetMIMETypeByExtn("." + newformat.ToString());
				}
			}
			catch (Exception ex)
			{
				Util.LogException(ex);
			}
			return tempfile;
		}
		#endregion
	}
}
