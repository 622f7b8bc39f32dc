/*
 * Hands one or more files to an external SmartPost program. PostToSO splits a '|'-separated list
 * and builds a SmartObject request describing the files. GetParamFile writes that request's XML as
 * UTF-8 to a temporary file. RunSmartPost then starts the executable found for a registered
 * ProgID, passes the file path as its argument and waits for it to exit. The result is true only
 * when that process exits with code 0, and any exception on the way is logged and yields false.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Text;

using Tortaza.SmartOffice.Client.SOFolderWatch.Util;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Collections.Generic;

namespace Tortaza.SmartOffice.Client.SOFolderWatch
{
	/// <summary>
	/// Summary description for SmartPostHelper
	/// </summary>
	class SmartPostHelper {
		public SmartPostHelper() {
			Application.EnableVisualStyles();
		}

		public bool PostToSO( string sFileNames ) {
			bool bRetVal = false;
			try {
				// Empty entries are dropped, so "a.doc||b.pdf|" gives two names. An empty input
				// leaves no names, and reading the first name below then throws into the catch, so
				// the call returns false.
				string[] saFileNames = sFileNames.Split( new Char[]{'|'}, StringSplitOptions.RemoveEmptyEntries );
				
				// MakeZip=1, Description=foldername.zip, ZipFilePath="", ZipPassword="", LinkOnly=0
				// Item (Array) with URL(File/Folder), IncludeSubDir=0 or 1
				bool bMultipleFiles = (saFileNames.GetLength(0) > 1);
				SmartObject oSmartObject = new SmartObject();
				oSmartObject.Name = "File";
				oSmartObject.SetAttrValue( FileProp.AppName, ResourceHelper.STR_APPNAME );
				// A list with more than one name asks for a zip. Only a single file gets a
				// Description, taken from its file name.
				oSmartObject.SetAttrValue( FileProp.MakeZip, (bMultipleFiles? "1":"0") );
				oSmartObject.SetAttrValue( FileProp.ZipFilePath, string.Empty );
				oSmartObject.SetAttrValue( FileProp.ZipPassword, string.Empty );
				oSmartObject.SetAttrValue( FileProp.LinkOnly, "0" );
				if (!bMultipleFiles) {
					oSmartObject.SetAttrValue( FileProp.Description, Path.GetFileName(saFileNames[0]) );
				}
				SmartObjectArray oArrItems = new SmartObjectArray();
				oArrItems.Name = FileProp.Items;
				foreach( string sFile in saFileNames ) {
					// Names without an extension are skipped, so the item list can be shorter than
					// saFileNames. The Items array is attached only when at least one item
					// remains.
					if (!Path.HasExtension(sFile)) continue;
					SmartObject oItem = new SmartObject();
					oItem.SetAttrValue( ItemProp.URL, Path.GetFullPath(sFile) );
					oItem.SetAttrValue( ItemProp.IncludeSubDir, "0" );

					oArrItems.Add( oItem );
				}
				if (oArrItems.Count > 0) oSmartObject.AppendSmartObjectArray( oArrItems );
				
				// UI Options
				int nUIOptions = 352;
				oSmartObject.SetAttrValue( "__UIOptions", Convert.ToString( nUIOptions ) );

				// If writing fails, GetParamFile returns an empty string, and that value is still
				// passed to RunSmartPost.
				string sParamFile = GetParamFile( oSmartObject );
				bRetVal = RunSmartPost( sParamFile );
			} catch( Exception oEx ) {
				SmartUtil.LogException( oEx );
			} finally {
			}
			return bRetVal;
		}

		private string GetParamFile( SmartObject oSmartObject ) {
			string sParamFile = string.Empty;
			try {
				string sFile = SmartUtil.GetTempFile();
				string sXMLRequest = oSmartObject.ToXml();
				FileStream fs = File.Create( sFile );
				byte[] oRequestData = Encoding.UTF8.GetBytes( sXMLRequest );
				fs.Write( oRequestData, 0, oRequestData.Length );
				// The stream is closed before the path is returned, so the whole request is on
				// disk before the external process starts.
				fs.Close();
				fs.Dispose();
				sParamFile = sFile;
			} catch( Exception oEx ) {
				SmartUtil.LogException( oEx );
			}
			return sParamFile;
		}

		private bool RunSmartPost( string FilePath ) {
			bool bRetVal = false;
			try {
				string sPath = SmartUtil.GetPathFromProgid("SmartOffice.SmartPost.SmartPostClass");
				Process oProcess = new Process();
				oProcess.EnableRaisingEvents = true;
				oProcess.StartInfo.FileName = sPath;
				oProcess.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
				oProcess.StartInfo.UseShellExecute = true;
				// The parameter file path is passed Base64-encoded through SmartUtil.String2Base64
				// and wrapped in quotes.
				oProcess.StartInfo.Arguments = "\""+SmartUtil.String2Base64(FilePath)+"\"";
				oProcess.Start();
				// This blocks the calling thread until the program ends, so PostToSO does not
				// return while SmartPost is running.
				oProcess.WaitForExit();
				
				if( oProcess.ExitCode == 0 ) {
					bRetVal = true;
				}
			} catch( Exception oEx ) {
				SmartUtil.LogException( oEx );
			}
			return bRetVal;
		}
	}
}
