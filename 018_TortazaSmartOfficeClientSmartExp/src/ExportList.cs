/*
 * Runs a one-shot spreadsheet export. Given an XML whose root carries an export id, it fetches the
 * stored export record from the server and decodes the report XML embedded in it. It then fills a
 * new workbook in the user's Documents folder with that data, opens the workbook and deletes the
 * server record. Run drives the whole sequence: DownloadReportData fills _ReportDataDoc, then
 * GetTemplateFile creates the empty .xlsx and sets _hasMultipleSheets, which Run reads afterwards,
 * so these calls must stay in that order. Each method catches and logs its own exceptions, so a
 * failed step leaves fields at their defaults instead of propagating.
 */
namespace Tortaza.SmartOffice.Client.SmartExportPro
{
    using Tortaza.SmartOffice.Client.AsposeLibEx;
    using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
    using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Collections.Generic;
    using Tortaza.SmartOffice.Client.SmartOfficeClientLib.SORC;
    using System;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Linq;

    internal class ExportList
    {
        /// <summary>
        /// Format and Application are copied from the downloaded export record by
        /// DownloadReportData.
        /// </summary>
        private EnumInfo.eSSExportFormat _Format;
        private EnumInfo.eSSExportApplication _Application;
        /// <summary>
        /// Set by GetTemplateFile: false only when the report XML holds exactly one sheet element.
        /// </summary>
        private bool _hasMultipleSheets;
        private SIHelper _SIHelper = SIHelper.Instance;
        /// <summary>
        /// Stays null when the server request fails, returns no objects or carries empty Data; Run
        /// tests for that null.
        /// </summary>
        private XDocument _ReportDataDoc;
        /// <summary>
        /// Taken from the input XML by Run and used as the id in both the search and the delete
        /// request.
        /// </summary>
        private string _SSExport_Id = string.Empty;
        private string _TemplateFile = string.Empty;
        /// <summary>
        /// Defaults to true, so a single-sheet export is always passed to ExcelHelper with merging
        /// on; only the multiple-sheet prompt can turn it off.
        /// </summary>
        private bool _MergeAllSheets = true;

        public void Run(string inputxml)
        {
            try
            {
                // A root without an id attribute makes Value throw; the catch below logs it and
                // nothing is shown to the user.
                this._SSExport_Id = XDocument.Parse(inputxml).Root.Attribute("id").Value;
                this.DownloadReportData();
                if (this._ReportDataDoc == null)
                {
                    Util.ProgressBar.End();
                    MessageBox.Show(new Form { TopMost = true, TopLevel = true }, ResourceHelper.MSG_INVALID_SSEXPORT, ResourceHelper.APPNAME + ResourceHelper.APPNAME_EXPORT, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    // GetTemplateFile returns an empty string if it failed, and the steps below
                    // still run with that path.
                    this._TemplateFile = this.GetTemplateFile();
                    // A fresh subfolder with a unique name under the download temp directory keeps
                    // repeated exports from overwriting each other.
                    string path = System.IO.Path.Combine(Util.GetTempDirectory(EnumInfo.eDirectoryType.DOWNLOAD), Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetUniqueString(5));
                    if (!System.IO.Directory.Exists(path))
                    {
                        System.IO.Directory.CreateDirectory(path);
                    }
                    // The XML copy takes the workbook's base name, so a workbook Sales_ab12c.xlsx
                    // leaves Sales_ab12c.xml beside the other temp files.
                    System.IO.File.WriteAllText(System.IO.Path.Combine(path, $"{System.IO.Path.GetFileNameWithoutExtension(this._TemplateFile)}.xml"), this._ReportDataDoc.ToString());
                    if (this._hasMultipleSheets)
                    {
                        // The progress bar is closed before the Yes/No prompt and restarted after
                        // it.
                        Util.ProgressBar.End();
                        DialogResult dialogResult = MessageBox.Show(new Form { TopMost = true, TopLevel = true }, ResourceHelper.MSG_MULTIPLESHEET, ResourceHelper.APPNAME + ResourceHelper.APPNAME_EXPORT, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                        this._MergeAllSheets = dialogResult == DialogResult.Yes;
                    }
                    Util.ProgressBar.Start(ResourceHelper.MSG_PBAR_GENERATING_EXCEL);
                    new ExcelHelper().ExportDataToExcel(this._ReportDataDoc.ToXmlDocument(), this._TemplateFile, this._MergeAllSheets);
                    Util.ProgressBar.End();
                    Util.LaunchFile(this._TemplateFile);
                    // The server record is deleted only after the workbook has been generated and
                    // launched.
                    this.CleanSSExport();
                }
            }
            catch (Exception exception)
            {
                Util.LogException(exception);
            }
        }

        /// <summary>
        /// Creates an empty .xlsx that ExcelHelper later fills, and records whether the report has
        /// more than one sheet; the file name comes from the single sheet's name, otherwise
        /// ExcelExport.
        /// </summary>
        private string GetTemplateFile()
        {
            string str = string.Empty;
            try
            {
                string path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Tortaza.SmartOffice.Client.SmartExportPro.Constants.Globals.DOCUMENTS_FOR_SMARTOFFICE, Tortaza.SmartOffice.Client.SmartExportPro.Constants.Globals.APP_NAME);
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }
                string fileName = "ExcelExport";
                // Descendants counts sheet elements at any depth; zero sheets takes the else
                // branch and is treated like several.
                if (this._ReportDataDoc.Descendants("sheet").Count() == 1)
                {
                    // A single sheet without a name element makes FirstOrDefault return null and
                    // Value throw; the method then returns an empty string and _hasMultipleSheets
                    // keeps its false default.
                    fileName = (from x in this._ReportDataDoc.Descendants("sheet").FirstOrDefault().Descendants("name")
                            select x).FirstOrDefault().Value;
                    Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.MakeValidFileName(ref fileName);
                    this._hasMultipleSheets = false;
                }
                else
                {
                    this._hasMultipleSheets = true;
                }
                // A unique suffix keeps earlier exports with the same sheet name from being
                // overwritten.
                path = System.IO.Path.Combine(path, $"{fileName}_{Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetUniqueString(5)}.xlsx");
                // Saving an empty workbook means the file exists before ExcelHelper writes to it
                // and before Run launches it.
                new Workbook().Save(path, Workbook.eSaveFormat.Xlsx);
                str = path;
            }
            catch (Exception exception)
            {
                Util.LogException(exception);
            }
            return str;
        }

        private void DownloadReportData()
        {
            try
            {
                Util.ProgressBar.SetText(ResourceHelper.MSG_PBAR_DOWNLOADING_DATA);
                // The request template comes from SIHelper; only the SSExport id is filled in
                // before sending.
                XmlNode requestXML = this._SIHelper.GetRequestXML(Tortaza.SmartOffice.Client.SmartExportPro.Constants.SIRequestResponseIds.SSEXPORT_SEARCH);
                Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(requestXML, "search/object/SSExport/@id", this._SSExport_Id);
                string request = requestXML.OuterXml;
                SmartObjectArray objs = new SmartObjectArray("");
                // Status 0 is taken as success, and only the first returned object is read.
                if ((this._SIHelper.SendRequest(request, Tortaza.SmartOffice.Client.SmartExportPro.Constants.SIRequestResponseIds.SSEXPORT_SEARCH, ref objs).Status == 0) && !SmartObjectArray.IsNullOrEmpty(objs))
                {
                    SmartObject ssExport = objs.GetAt(0);
                    this._Format = (EnumInfo.eSSExportFormat) ssExport.GetAttrValue("Format").ToInt();
                    this._Application = (EnumInfo.eSSExportApplication) ssExport.GetAttrValue("Application").ToInt();
                    // The Data attribute holds the report XML as Base64 text; an empty result
                    // leaves _ReportDataDoc null.
                    string exportXml = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Converter.Base64ToString(ssExport.GetAttrValue("Data"));
                    if (!string.IsNullOrEmpty(exportXml))
                    {
                        this._ReportDataDoc = XDocument.Parse(exportXml);
                    }
                }
            }
            catch (Exception exception)
            {
                Util.LogException(exception);
            }
        }

        /// <summary>
        /// The delete response is read into a local and not inspected, so a failed delete goes
        /// unnoticed apart from a logged exception.
        /// </summary>
        private void CleanSSExport()
        {
            try
            {
                XmlNode requestXML = this._SIHelper.GetRequestXML(Tortaza.SmartOffice.Client.SmartExportPro.Constants.SIRequestResponseIds.DELETE_SSEXPORT);
                Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(requestXML, "delete/SSExport/@id", this._SSExport_Id);
                string request = requestXML.OuterXml;
                string response = string.Empty;
                this._SIHelper.SendRequest(request, ref response);
            }
            catch (Exception exception)
            {
                Util.LogException(exception);
            }
        }
    }
}
