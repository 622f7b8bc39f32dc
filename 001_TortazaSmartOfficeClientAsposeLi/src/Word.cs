/*
 * Wraps Aspose.Words so callers can work on word-processing files by path: format conversion to
 * PDF, HTML, MHTML and others, filling merge fields, copying page setup, headers, footers and body
 * between files, watermarks, inserted text, HTML and images, printing, and field and property
 * queries. Most public methods load through GetDocument, GetHTMLDocument or GetMHTMLDocument.
 * These first replace an empty file, or on request a missing one, with a blank document. The
 * method then edits the Document and saves it back or to a target. Save format, view type and the
 * remove-empty-fields flag are instance fields that every later call shares.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Aspose.Words;
using Aspose.Words.Tables;
using Aspose.Words.Fields;
using Aspose.Words.Drawing;
using Aspose.Words.Saving;
using Aspose.Words.MailMerging;
using System.Data;

namespace Tortaza.SmartOffice.Client.AsposeLibEx
{
	/// <summary>
	/// An instance keeps only three pieces of state: the save format, the view type and the last
	/// remove-empty-fields flag. Set SetSaveFormat and SetViewType before calling the methods that
	/// save with them.
	/// </summary>
	public class Word
	{
		/// <summary>
		/// Bit flags combined with | and tested with &amp; in CopyHeader and CopyFooter. When
		/// several are set, an else-if chain decides: FIRST wins over EVEN and EVEN over PRIMARY,
		/// so only one branch runs for each header or footer.
		/// </summary>
		public enum eHeaderFooterType { PRIMARY = 1, FIRST = 2, EVEN = 4 };
		/// <summary>
		/// Flags tested with HasFlag in Copy, so any mix is allowed. Header and footer are always
		/// handled before the body, whatever the order of the flags.
		/// </summary>
		public enum eCopyType { HEADER = 1, FOOTER = 2, BODY = 4 };
		/// <summary>
		/// The insert methods only have cases for BEGINNING and END. CURSOR matches no case, and
		/// the file is saved again without new content.
		/// </summary>
		public enum eInsert_Position { BEGINNING, CURSOR, END };
		/// <summary>
		/// SetSaveFormat casts these numbers straight to Aspose.Words.SaveFormat, so each must
		/// equal the matching library value. For example, DOCX = 20 becomes the library member
		/// whose value is 20.
		/// </summary>
		public enum eSaveFormat { DOC = 10, TEXT = 70, ASPOSEPDF = 40, HTML = 50, XML = 5, RTF = 30, DOCX = 20, MHTML = 51, FlatOpc = 24 };
		/// <summary>
		/// Cast straight to Aspose.Words.ViewType by SetViewType, so the numbers must match the
		/// library's view types.
		/// </summary>
		public enum eViewType { Reading = 0, PageLayout = 1, Outline = 3, Normal = 4, Web = 5 };
        /// <summary>
        /// Print converts a member to int and uses that one number as both the first-page tray and
        /// the other-pages tray.
        /// </summary>
        public enum ePaperTray
        {
            FormSource = 15, 
            PaperCassette = 14, 
            LargeCapacityBin = 11, 
            LargeFormatBin = 10, 
            SmallFormatBin = 9, 
            TractorFeed = 8, 
            AutomaticSheetFeed = 7, 
            ManualEnvelopeFeed = 6, 
            EnvelopeFeed = 5, 
            ManualFeed = 4, 
            MiddleBin = 3, 
            LowerBin = 2, 
            UpperBin = 1, 
            DefaultBin = 0
        };
		/// <summary>
		/// MailMerge (array form) and MailMerge2 overwrite this with their removeemptyfields
		/// argument. The public property returns whatever the last of those calls passed.
		/// MailMergeLabel neither reads nor writes it.
		/// </summary>
		private bool _RemoveEmptyMergeFields;
		/// <summary>
		/// Only SaveAsMHtml uses this. A source whose full path is longer than 230 characters gets
		/// a generated short name instead of its own.
		/// </summary>
		private static Int32 MAX_PATH = 230;
		public bool RemoveEmptyMergeFields { get { return _RemoveEmptyMergeFields; } }
		/// <summary>
		/// Defaults to Docx. It is used for in-place saves, for Copy and MailMerge targets, and for
		/// the blank file that GetDocument writes when asked to create a missing document.
		/// </summary>
		private Aspose.Words.SaveFormat _SaveFormat = Aspose.Words.SaveFormat.Docx;
		/// <summary>
		/// Stamped onto the ViewOptions of documents before they are saved, including the blank
		/// documents the loaders create.
		/// </summary>
		private Aspose.Words.ViewType _ViewType = Aspose.Words.ViewType.PageLayout;
		/// <summary>
		/// Write-only. An enum cast does not validate, so a number outside eSaveFormat still
		/// reaches _SaveFormat unchanged.
		/// </summary>
		public Word.eSaveFormat SetSaveFormat
		{
			set { _SaveFormat = (Aspose.Words.SaveFormat)value; }
		}
		public Word.eViewType SetViewType
		{
			set { _ViewType = (Aspose.Words.ViewType)value; }
		}
		/// <summary>
		/// Loads the license from a file of this name. Any failure is rethrown, so no Word instance
		/// exists without SetLicense having succeeded.
		/// </summary>
		public Word()
		{
			try 
			{	
				Aspose.Words.License lic =	new Aspose.Words.License();
				lic.SetLicense("Aspose.Total_New.lic");	
			}
			catch(Exception Ex)
			{ throw Ex; }
		}	
		/// <summary>
		/// Returns false, leaving the file untouched, when srcfile already exists. Otherwise
		/// GetDocument writes a blank document in _SaveFormat at that path, and the method returns
		/// true.
		/// </summary>
		public bool CreateNew(string srcfile)
		{
			bool blnResult = false;
			try
			{
				if (File.Exists(srcfile))
				{
					return blnResult;
				}
				else
				{
					GetDocument(srcfile, true);
				}
				blnResult = true;
			}
			catch (Exception e)
			{ throw e; }
			return blnResult;
		}
		
		/// <summary>
		/// Converts srcfile to desfile in _SaveFormat with _ViewType applied. srcfile must exist,
		/// because GetDocument is called with createnew false.
		/// </summary>
		public void SaveAs(string srcfile, string desfile)
		{			
			try
			{
                // CorrectOldRTFContent rewrites a malformed RTF header in place. This has to
                // happen before GetDocument reads the file, so the loader sees the repaired
                // header.
                if (Path.GetExtension(srcfile).ToLower().Equals(".rtf"))
                {
                    CorrectOldRTFContent(srcfile);
                }
				Aspose.Words.Document srcdoc = GetDocument(srcfile,false);
				srcdoc.ViewOptions.ViewType = _ViewType;
				SaveOptions saveoptions = SaveOptions.CreateSaveOptions(_SaveFormat);
				// For HTML and MHTML the generic options are replaced with HtmlSaveOptions. Images
				// keep their own size instead of being scaled to their shapes, and only the first
				// section's header and the last section's footer are exported.
				if(_SaveFormat == Aspose.Words.SaveFormat.Html || _SaveFormat==Aspose.Words.SaveFormat.Mhtml)
				{
                    saveoptions = new HtmlSaveOptions(_SaveFormat);
					((HtmlSaveOptions)saveoptions).ScaleImageToShapeSize = false;
                    ((HtmlSaveOptions)saveoptions).ExportHeadersFootersMode = ExportHeadersFootersMode.FirstSectionHeaderLastSectionFooter;              
                }
				srcdoc.Save(desfile,saveoptions);
			}
			catch(Exception e)
			{ throw e; }
		}

		/// <summary>
		/// Writes a PDF beside docFile and returns its path. If loading or saving fails, the
		/// exception propagates and nothing is returned.
		/// </summary>
		public string SaveAsPdf(string docFile) 
		{
			string pdfFile = string.Empty;
			try 
			{
				FileInfo f = new FileInfo(docFile);
				// The PDF path comes from replacing the extension text in the full name. For
				// example, C:\r\memo.doc becomes C:\r\memo.pdf.
				string _pdfFile = f.FullName.Replace(f.Extension,".pdf");
				Aspose.Words.Document srcdoc = GetDocument(docFile,false);
				PdfSaveOptions saveoptions = new PdfSaveOptions();
				saveoptions.ExpandedOutlineLevels = 1;
                saveoptions.TextCompression = PdfTextCompression.None;
				// PageIndex 0 together with PageCount equal to the document's page count exports
				// every page. ExpandedOutlineLevels 1 opens only the top level of the bookmark
				// outline.
				saveoptions.PageCount = srcdoc.PageCount;
				saveoptions.PageIndex = 0;
				srcdoc.Save(_pdfFile, saveoptions); 
				pdfFile = _pdfFile; 
			}
			catch (Exception e)
			{ throw e; }
			return pdfFile;
		}

		/// <summary>
		/// Converts srcfile to HTML and returns the path of the .html file, which is placed in the
		/// source folder. Its resource files are left in a sibling "_files" folder. _SaveFormat is
		/// switched to Html for the nested SaveAs call and then put back.
		/// </summary>
		public	string SaveAsHtml(string srcfile)
		{
			string htmlfile = string.Empty;
			try
			{
				Aspose.Words.SaveFormat oldformat = _SaveFormat;
				_SaveFormat = Aspose.Words.SaveFormat.Html;
				FileInfo _fi = new FileInfo(srcfile);
				// For C:\d\a.docx this builds newname Letter_<unique>.docx, the folder
				// C:\d\Letter_<unique>_files, and the output file
				// C:\d\Letter_<unique>_files\Letter_<unique>.html. The unique part comes from
				// Util.GetUniqueString(4).
				string newname = "Letter_" + Util.GetUniqueString(4) + _fi.Extension;
				newname = newname.Replace(' ', '_');
				string newnameFile = newname.Replace(_fi.Extension,"_files");
				string newFolderPath = _fi.DirectoryName;
				string SrcFolderPath = _fi.DirectoryName + "\\"+ newnameFile;
				string SrcHtmlFile = SrcFolderPath + "\\" + newname.Replace(_fi.Extension, ".html"); ;
				
				if (!Directory.Exists(SrcFolderPath)) { Directory.CreateDirectory(SrcFolderPath); }
				// SaveAs picks HtmlSaveOptions because _SaveFormat is Html at this point. The HTML
				// is first written inside the new folder, so any resources saved beside it end up
				// there.
				SaveAs(srcfile, SrcHtmlFile);
				_fi = new FileInfo(SrcHtmlFile);
				string newSrcHtmlFile = newFolderPath + "\\" + _fi.Name;
				FileInfo fi = new FileInfo(newSrcHtmlFile);
				// An older file with the same name in the source folder is deleted first, so that
				// MoveTo does not fail on an existing target.
				if (fi.Exists) { fi.Delete(); }
				_fi.MoveTo(newSrcHtmlFile);
				string[] files = Directory.GetFiles(SrcFolderPath);
				StringBuilder newHtml = new StringBuilder(File.ReadAllText(_fi.FullName, Encoding.UTF8));
				// Once the HTML has moved up one level, every file name in the resource folder is
				// rewritten as "<folder>\<name>". This keeps the page's references pointing into
				// the subfolder.
				foreach (string f in files)
				{
					FileInfo ifi = new FileInfo(f);
					string ss = newnameFile + "\\" + ifi.Name;
					newHtml = newHtml.Replace(ifi.Name, ss);
				}
                if (newHtml != null)
                {
                    // Swaps the hexadecimal non-breaking-space entity for its named form, &nbsp;.
                    newHtml = newHtml.Replace("&#xa0;", "&nbsp;");
                }
				File.WriteAllText(_fi.FullName, newHtml.ToString(), Encoding.UTF8);
				htmlfile = _fi.FullName;
				_SaveFormat = oldformat;
			}
			catch (Exception e)
			{
				throw e;
			}
			return htmlfile;
		}

		/// <summary>
		/// Converts srcfile to an .mhtml file in the same folder and returns its full path.
		/// _SaveFormat is set to Mhtml for the nested SaveAs call and restored afterwards.
		/// </summary>
		public	string SaveAsMHtml(string srcfile)
		{
			string mhtmlfile = string.Empty;
			try
			{
				Aspose.Words.SaveFormat oldformat = _SaveFormat;
				_SaveFormat = Aspose.Words.SaveFormat.Mhtml;
				FileInfo _fi = new FileInfo(srcfile);
				// For C:\d\My Letter.doc the name becomes My_Letter.doc, and the output is
				// C:\d\My_Letter.mhtml. A path longer than MAX_PATH uses Util.GetUniqueString(5)
				// plus the extension instead.
				string newname = (_fi.FullName.Length > MAX_PATH) ? Util.GetUniqueString(5) + _fi.Extension : _fi.Name.Trim();
				newname = newname.Replace(' ', '_');
				string MhtFile = _fi.DirectoryName + "\\" + newname.Replace(_fi.Extension, ".mhtml");
				SaveAs(srcfile, MhtFile);
				if (File.Exists(MhtFile))
				{
					// The whole file is read as UTF-8 so the &#xa0; entities can be replaced in
					// one pass.
					FileStream fs = File.Open(MhtFile, FileMode.Open);
					byte[] buffer = new byte[fs.Length];
					fs.Read(buffer, 0, buffer.Length);
					fs.Close();
					string mht = Encoding.UTF8.GetString(buffer);
					if (!string.IsNullOrEmpty(mht))
					{
                        mht = mht.Replace("&#xa0;", "&nbsp;");
						byte[] data = Encoding.UTF8.GetBytes(mht);
						// The file is deleted and written again with the edited bytes. Any error
						// in this step is ignored, so the method still returns the path.
						try
						{
							File.Delete(MhtFile);
							FileStream fs2 = File.Create(MhtFile);
							fs2.Write(data, 0, data.Length);
							fs2.Close();
						}
						catch (Exception) { }
					}
				}
				_fi = new FileInfo(MhtFile);
				mhtmlfile = _fi.FullName;
				_SaveFormat = oldformat;
			}
			catch (Exception e)
			{ throw e; }
			return mhtmlfile;
		}
		
		/// <summary>
		/// Passes FIRST | EVEN | PRIMARY. Because FIRST is tested first in CopyHeader and
		/// CopyFooter, only their first-page branch runs with these defaults.
		/// </summary>
		public void Copy(string srcfile, string desfile, eCopyType ctype)
		{
			eHeaderFooterType hftype = eHeaderFooterType.FIRST | eHeaderFooterType.EVEN | eHeaderFooterType.PRIMARY;
			Copy(srcfile, desfile, ctype,hftype);
		}


		/// <summary>
		/// Copies parts of srcfile's first section into desfile and saves desfile in _SaveFormat.
		/// srcfile must exist; desfile is created blank if it is missing.
		/// </summary>
		public void Copy(string srcfile, string desfile, eCopyType ctype, eHeaderFooterType hftype)
		{
			try
			{
				Aspose.Words.Document docsrc = GetDocument(srcfile,false);
				Aspose.Words.Document docdes = GetDocument(desfile,true);
				
				// Page setup is copied first, then headers, then footers, then the body. Each
				// helper works only on the first section of either document.
				CopyPageSetup(ref docsrc, ref docdes);
				
				bool blnCopyBody = ctype.HasFlag(eCopyType.BODY);
				bool blnCopyHeader = ctype.HasFlag(eCopyType.HEADER);
				bool blnCopyFooter = ctype.HasFlag(eCopyType.FOOTER);
				
				if(blnCopyHeader)
				{ CopyHeader(ref docsrc, ref docdes, hftype); }
				
				if(blnCopyFooter)
				{ CopyFooter(ref docsrc,  ref docdes, hftype); }
				
				if(blnCopyBody)
				{ CopyBody(ref docsrc, ref docdes); }
				
				docdes.ViewOptions.ViewType = _ViewType;
				docdes.Save(desfile,_SaveFormat);
			}
			catch(Exception e)
			{ throw e; }
		}

        /// <summary>
        /// Strips headers and footers from every section of desfile, creating it if missing. The
        /// save format follows desfile's extension.
        /// </summary>
        public void RemoveAllHeaders(string desfile)
        {
            Aspose.Words.Document desdoc = GetDocument(desfile, true);
            foreach (Aspose.Words.Section section in desdoc.Sections)
            {
                // ClearHeadersFooters only empties the header and footer content.
                // HeadersFooters.Clear then removes the HeaderFooter nodes themselves.
                section.ClearHeadersFooters();
                section.HeadersFooters.Clear();
            }
            desdoc.Save(desfile);
        }

        /// <summary>
        /// Merges in place: the filled document is saved back over srcfile.
        /// </summary>
        public void MailMerge(string srcfile, string[] fieldnames, object[] fieldvalues, bool removeemptyfields) 
		{
			MailMerge(srcfile,srcfile,fieldnames,fieldvalues,removeemptyfields);
		}

		/// <summary>
		/// Fills merge fields by name. fieldvalues[i] goes into every occurrence of fieldnames[i],
		/// and the result is saved to desfile in _SaveFormat. The two arrays are matched by index.
		/// </summary>
		public void MailMerge(string srcfile,string desfile, string[] fieldnames, object[] fieldvalues, bool removeemptyfields)
		{
			try
			{
				Aspose.Words.Document srcdoc = GetDocument(srcfile,false);
				if(!desfile.Equals(srcfile,StringComparison.OrdinalIgnoreCase))
				{ Aspose.Words.Document desdoc = GetDocument(desfile,true); }
				int _count = fieldnames.Length;
				// A single empty field name means there is nothing to merge. The method returns
				// without saving anything.
				if(_count == 1 && String.IsNullOrEmpty(fieldnames[0])) { return; }
				Aspose.Words.DocumentBuilder builder = new Aspose.Words.DocumentBuilder(srcdoc);
				for (int i=0; i < _count; i++)
				{
					builder.MoveToDocumentStart();
					string fieldname = fieldnames[i];
					// MoveToMergeField(string) places the cursor after the field and removes the
					// field. Because each found field disappears, repeating the call reaches the
					// next occurrence, and the loop ends when none is left.
					bool _find = builder.MoveToMergeField(fieldname);
					while (_find)
					{
						Aspose.Words.Paragraph p = builder.CurrentParagraph;
						if(p != null)
						{
							if(p.IsInCell)
							{
								Aspose.Words.ParagraphFormat pf = builder.ParagraphFormat;
								pf.SpaceAfter = pf.SpaceAfter;
								pf.SpaceBefore = pf.SpaceBefore;
								pf.LineSpacing = pf.LineSpacing;
							}
						}
						try
						{
							// The value must be a string. A failed cast, or a values array shorter
							// than the names array, is caught below, so that occurrence is left
							// removed with nothing written in its place.
							string fieldvalue = (string)fieldvalues[i];
						    if (String.IsNullOrEmpty(fieldvalue))
							{
						        fieldvalue = string.Empty;
						    }
						    else if (fieldvalue.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || fieldvalue.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
						    {
						        builder.InsertHtml("<a href=" + fieldvalue + ">Click Here</a>");
						    }
							else if (fieldvalue.Contains("{{[[EZ-TABLE("))
							{
								// A value containing the table marker is parsed by InsertMCTable
								// into one or more tables at the cursor.
								InsertMCTable(ref builder, fieldvalue);
							}
							else
							{
								builder.Write(fieldvalue);
							}
						}
						catch(Exception) {}
						// Clears the builder's font after each value, so formatting picked up at
						// one field does not carry over to the next.
						builder.Font.ClearFormatting();
						_find = builder.MoveToMergeField(fieldname);
					}
				}
				_RemoveEmptyMergeFields = removeemptyfields;
				// With removeemptyfields set, DeleteFields removes the merge fields that are still
				// in the document, such as names that were not in fieldnames.
				if(_RemoveEmptyMergeFields) { srcdoc.MailMerge.DeleteFields(); }
				srcdoc.ViewOptions.ViewType = _ViewType;
				srcdoc.Save(desfile,_SaveFormat);
			}
			catch(Exception e)
			{ throw e; }
		}

		public void MailMerge(string srcfile, string[] fieldnames, System.Collections.Hashtable fieldvalues, bool removeemptyfields)
		{
			MailMergeLabel(srcfile, srcfile, fieldnames, fieldvalues, removeemptyfields);
		}

		/// <summary>
		/// Fills repeated fields label by label. Entry j of fieldvaluesHT must be a string[] that
		/// lines up with fieldnames, and the keys must be the ints 0 to Count-1. Record j fills the
		/// first remaining occurrence of each field.
		/// </summary>
		public void MailMergeLabel(string srcfile, string desfile, string[] fieldnames, System.Collections.Hashtable fieldvaluesHT, bool removeemptyfields)
		{
			try
			{
				Aspose.Words.Document srcdoc = GetDocument(srcfile, false);
				if (!desfile.Equals(srcfile, StringComparison.OrdinalIgnoreCase)) { Aspose.Words.Document desdoc = GetDocument(desfile, true); }
				int _count = fieldnames.Length;
				Aspose.Words.DocumentBuilder builder = new Aspose.Words.DocumentBuilder(srcdoc);
				for (int j = 0; j < fieldvaluesHT.Count; j++)
				{
					// The int j is used as the Hashtable key. An entry stored under another key
					// type, such as a string "0", would not be found.
					string[] fieldvalues = (string[])fieldvaluesHT[j];

					for (int i = 0; i < _count; i++)
					{
						builder.MoveToDocumentStart();
						string fieldname = fieldnames[i];
						// Only one occurrence is filled per record. MoveToMergeField removes it,
						// so record j+1 lands on the next label's copy of the same field.
						if (builder.MoveToMergeField(fieldname))
						{
							Aspose.Words.Paragraph p = builder.CurrentParagraph;
							if (p != null)
							{
								if (p.IsInCell)
								{
									Aspose.Words.ParagraphFormat pf = builder.ParagraphFormat;
									pf.SpaceAfter = pf.SpaceAfter;
									pf.SpaceBefore = pf.SpaceBefore;
									pf.LineSpacing = pf.LineSpacing;
								}
							}
							string fieldvalue = fieldvalues[i];
							if (String.IsNullOrEmpty(fieldvalue))
							{
								fieldvalue = string.Empty;
							}
							else if (fieldvalue.Contains("{{[[EZ-TABLE("))
							{
								InsertMCTable(ref builder, fieldvalue);
							}
							else
							{
								builder.Write(fieldvalue);
							}
							builder.Font.ClearFormatting();
						}
					}
				}
				
				// Leftover fields are always deleted here, whatever removeemptyfields says. Labels
				// that got no record therefore come out blank.
				srcdoc.MailMerge.DeleteFields();
				srcdoc.ViewOptions.ViewType = _ViewType;
				srcdoc.Save(desfile, _SaveFormat);
			}
			catch (Exception e)
			{ throw e; }
	    }

		/// <summary>
		/// Merges through the library's Execute(DataTable) instead of moving a builder. Each
		/// fieldvalues entry, keyed 0 to Count-1, must be an object[] with no more items than there
		/// are fieldnames. DataRowCollection.Add rejects a longer array.
		/// </summary>
		public void MailMerge2(string srcfile, string desfile, string[] fieldnames, System.Collections.Hashtable fieldvalues, bool removeemptyfields)
		{
			try
			{
				int _count = fieldvalues.Count;
				DataTable dt = new DataTable();
				foreach(string fN in fieldnames)
				{
					dt.Columns.Add(fN);
				}
				for(int i=0;i< _count; i++)
				{
					object[] obj =  (object[])fieldvalues[i];
					dt.Rows.Add(obj);
				}
				_RemoveEmptyMergeFields = removeemptyfields;
				
				Aspose.Words.Document srcdoc = GetDocument(srcfile,false);
				// A HandleMergeFieldEvent built with this instance becomes the merge callback. It
				// runs during Execute for each merged field.
				srcdoc.MailMerge.FieldMergingCallback = new HandleMergeFieldEvent(this);
				srcdoc.MailMerge.Execute(dt); 
				if(_RemoveEmptyMergeFields) { srcdoc.MailMerge.DeleteFields(); }
				srcdoc.ViewOptions.ViewType = _ViewType;
				srcdoc.Save(desfile, _SaveFormat); 
				
			}
			catch(Exception e)
			{ throw e; }
	    }

        /// <summary>
        /// Uses UTF-16 (Encoding.Unicode) to read the data file, then merges into templateFile in
        /// place.
        /// </summary>
        public void FileMerge(string templateFile, string dataFile, bool removeemptyfields = true)
        {
            FileMerge(templateFile, dataFile, Encoding.Unicode, removeemptyfields);
        }

        /// <summary>
        /// The data file holds a header line of quoted field names followed by the values. A file
        /// with fewer than two lines changes nothing.
        /// </summary>
        public void FileMerge(string templateFile, string dataFile, Encoding encoding, bool removeemptyfields = true)
        {
            try
            {
                string[] txtdata;
                txtdata = File.ReadAllLines(dataFile, encoding);
                if (txtdata.Length < 2) { return; }
                if (txtdata.Length > 2)
                {
                    for (int i = 2; i < txtdata.Length; i++)
                    {
                        // Every line from the third onward is joined onto the second with CRLF.
                        // This lets a value span several lines, for example the tab-separated rows
                        // of a table marker.
                        txtdata[1] = txtdata[1] + "\r\n" + txtdata[i];
                    }
                }
                txtdata[0] = txtdata[0].TrimStart(',').TrimEnd(',');
                // Outer commas are trimmed, the line is split on the "," that sits between quotes,
                // and the leftover outer quotes are trimmed. For example, "Name","City" gives
                // [Name, City] and "Ann","Oslo" gives [Ann, Oslo].
                string[] fieldnames = txtdata[0].Split(new string[] { "\",\"" }, StringSplitOptions.None);
                for (int i = 0; i < fieldnames.Length; i++)
                {
                    fieldnames[i] = fieldnames[i].Trim('"');
                }
                txtdata[1] = txtdata[1].TrimStart(',').TrimEnd(',');
                string[] fieldvalues = txtdata[1].Split(new string[] { "\",\"" }, StringSplitOptions.None);
                for (int i = 0; i < fieldvalues.Length; i++)
                {
                    fieldvalues[i] = fieldvalues[i].Trim('"');
                }

                MailMerge(templateFile, fieldnames, fieldvalues, removeemptyfields);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

		/// <summary>
		/// Returns an empty array when srcfile does not exist, even if HeaderFooterOnly is false.
		/// With HeaderFooterOnly false it returns the same result as GetMailMergeFields(srcfile).
		/// </summary>
		public string[] GetMailMergeFields(string srcfile,bool HeaderFooterOnly)
		{
			string[] FieldNames = new string[]{};
			try
			{ 
				if(File.Exists(srcfile))
				{
					if(!HeaderFooterOnly)
					{ return GetMailMergeFields(srcfile); }
					FileInfo _FileInfo = new FileInfo(srcfile);
					// Works on a temporary copy next to the source, so the original file is never
					// changed. The copy keeps the source extension but is written as Docx.
					string _Filepath = Path.Combine(_FileInfo.DirectoryName, Util.GetUniqueString(5) + _FileInfo.Extension);
					GetDocument(srcfile,false).Save(_Filepath, Aspose.Words.SaveFormat.Docx);
					Aspose.Words.Document doc = GetDocument(_Filepath, false);
					// Removing the first section's body leaves its headers and footers as the main
					// field sources. Bodies of any later sections still add their fields.
					doc.FirstSection.Body.Remove();
					doc.Save(_Filepath);
					FieldNames = doc.MailMerge.GetFieldNames();
					// Failure to delete the temporary copy is ignored, so it may stay on disk.
					try { File.Delete(_Filepath); }	catch(Exception){}
				}
			}		
			catch(Exception e)
			{ throw e; }
			return FieldNames;
		}


		/// <summary>
		/// Loads srcfile, which must exist, and returns the library's list of merge field names.
		/// </summary>
		public string[] GetMailMergeFields(string srcfile)
		{
			string[] FieldNames = new string[]{};
			try
			{ 
				FieldNames = GetDocument(srcfile,false).MailMerge.GetFieldNames();
			}		
			catch(Exception e)
			{ throw e; }
			return FieldNames;
		}
		
		/// <summary>
		/// Allows only form-field editing under the given password and saves over srcfile in
		/// _SaveFormat.
		/// </summary>
		public void ProtectDocument(string srcfile,string password)
		{
			try
			{
				Aspose.Words.Document srcdoc = GetDocument(srcfile,false);
				srcdoc.Protect(ProtectionType.AllowOnlyFormFields,password);
				srcdoc.Save(srcfile,_SaveFormat);
			}
			catch(Exception e)
			{ throw e; }
		}

		/// <summary>
		/// An existing property with the same name is removed first, so Add always creates it again
		/// with the new string value.
		/// </summary>
		public void SetCustomProperty(string srcfile, string name, string value)
		{
			try
			{
				Aspose.Words.Document srcdoc = GetDocument(srcfile,false);
				if(srcdoc.CustomDocumentProperties.Contains(name))
				{ srcdoc.CustomDocumentProperties.Remove(name); }
				srcdoc.CustomDocumentProperties.Add(name,value);
				srcdoc.Save(srcfile,_SaveFormat);
			}
			catch(Exception e)
			{ throw e; }
		}

		/// <summary>
		/// Returns null when the property is absent. The name match uses a culture-aware,
		/// case-sensitive comparison.
		/// </summary>
		public object GetCustomProperty(string srcfile, string name)
		{
			object value = null;
			try
			{
				Aspose.Words.Document srcdoc = GetDocument(srcfile,false);;
				if(srcdoc.CustomDocumentProperties.Contains(name))
				{ 
					foreach(Aspose.Words.Properties.DocumentProperty _dp in srcdoc.CustomDocumentProperties)
					{
						if(_dp.Name.Equals(name,StringComparison.CurrentCulture))
						{ value = _dp.Value; break; } 
					}
				}
			}
			catch(Exception e)
			{ throw e; }
			return value;
		}

		/// <summary>
		/// Returns silently when srcfile is missing. destfile is created if missing, gets srcfile
		/// appended with the source formatting kept, and is saved in the format its extension
		/// implies.
		/// </summary>
		public void AppendDocument(string srcfile, string destfile)
		{
			try
			{
				if(!File.Exists(srcfile)) return;
				Aspose.Words.Document _srcdoc = GetDocument(srcfile,false);
				DocumentBuilder _desbuilder = new DocumentBuilder(GetDocument(destfile, true));
				_desbuilder.Document.AppendDocument(_srcdoc,ImportFormatMode.KeepSourceFormatting);
				_desbuilder.Document.Save(destfile);
			}
			catch(Exception e)
			{ throw e; }
		}

		/// <summary>
		/// Adds a grey text watermark, rotated -45 degrees, to the primary, first-page and
		/// even-page headers of every section. It then saves over srcfile in the format its
		/// extension implies. A missing file is skipped silently.
		/// </summary>
		public void InsertWatermarkText(string srcfile, string watermarkText)
		{
			try
			{
				if(!File.Exists(srcfile)) return;
				Aspose.Words.Document srcdoc = GetDocument(srcfile, false);
				DocumentBuilder builder = new DocumentBuilder(srcdoc);
				Shape watermarkShape = new Shape(srcdoc, ShapeType.TextPlainText);
				watermarkShape.TextPath.Text = watermarkText;
                watermarkShape.TextPath.FontFamily = "Arial";
				// The size comes from the first section's page setup. For 612 x 792 pt pages with
				// header and footer distances of 36 and side margins of 72, WordW = 222 and
				// WordSpaceH = 792 - 72 - 144 = 576. That gives a width of 390 and, since 576 >=
				// 222, a height of 354.
				double WordW = (builder.CurrentSection.PageSetup.HeaderDistance + builder.CurrentSection.PageSetup.FooterDistance + 150);
				double WordH = (builder.CurrentSection.PageSetup.HeaderDistance + builder.CurrentSection.PageSetup.FooterDistance);
				double WordSpaceH = (builder.CurrentSection.PageSetup.PageHeight - WordH - (builder.CurrentSection.PageSetup.LeftMargin + builder.CurrentSection.PageSetup.RightMargin));
				watermarkShape.Width = (builder.CurrentSection.PageSetup.PageWidth - WordW);
				if (WordSpaceH < WordW) { watermarkShape.Height = WordSpaceH; } else { watermarkShape.Height = (WordSpaceH - WordW); }
				watermarkShape.Rotation = -45;
				watermarkShape.Fill.Color = Color.LightGray;
				watermarkShape.StrokeColor = Color.LightGray;	
				watermarkShape.RelativeHorizontalPosition = RelativeHorizontalPosition.Page;
				watermarkShape.RelativeVerticalPosition = RelativeVerticalPosition.Page;
				watermarkShape.WrapType = WrapType.None;
				watermarkShape.VerticalAlignment = VerticalAlignment.Center;
				watermarkShape.HorizontalAlignment = HorizontalAlignment.Center;
				Aspose.Words.Paragraph watermarkPara = new Paragraph(srcdoc);
				watermarkPara.AppendChild(watermarkShape);

				// Every header type of every section gets a copy of the same paragraph. The
				// watermark therefore shows whichever header a page uses.
				foreach (Aspose.Words.Section sect in srcdoc.Sections)
				{
					InsertWatermarkIntoHeader(watermarkPara, sect, Aspose.Words.HeaderFooterType.HeaderPrimary);
					InsertWatermarkIntoHeader(watermarkPara, sect, Aspose.Words.HeaderFooterType.HeaderFirst);
					InsertWatermarkIntoHeader(watermarkPara, sect, Aspose.Words.HeaderFooterType.HeaderEven);
				}
				srcdoc.Save(srcfile);

			}
			catch(Exception e)
			{ throw e; }
		}
		
		/// <summary>
		/// Creates a missing header of the requested type so the watermark still appears on those
		/// pages.
		/// </summary>
		private static void InsertWatermarkIntoHeader(Paragraph watermarkPara, Aspose.Words.Section sect, HeaderFooterType headerType)
		{
			Aspose.Words.HeaderFooter header = sect.HeadersFooters[headerType];
			if (header == null)
			{
				header = new Aspose.Words.HeaderFooter(sect.Document, headerType);
				sect.HeadersFooters.Add(header);
			}
			// The paragraph is deep-cloned each time because a node can belong to only one parent.
			// Appending the same paragraph twice would move it instead of copying it.
			header.AppendChild(watermarkPara.Clone(true));
		}
		
        /// <summary>
        /// Uses the default printer and tray 0 for all pages.
        /// </summary>
        public void Print(string srcfile)
        {
            Print(srcfile, string.Empty, 0, 0);
        }

        /// <summary>
        /// Applies the same tray to the first page and to the other pages.
        /// </summary>
        public void Print(string srcfile, string printername, ePaperTray paperTray = ePaperTray.DefaultBin)
        {
            Print(srcfile, printername, (int)paperTray, (int)paperTray);
        }

		/// <summary>
		/// An empty printerName leaves PrinterSettings on the system default printer.
		/// </summary>
		public void Print(string srcfile, string printerName, int firstPageTrayKind = 0, int otherPageTrayKind = 0)  // bin choices 0~15
        {
			try
			{
				PrinterSettings settings = new PrinterSettings();
				if (!string.IsNullOrEmpty(printerName)) { settings.PrinterName = printerName; }
				Print(srcfile, settings, firstPageTrayKind, otherPageTrayKind);
			}
			catch(Exception e)
			{ throw e; }
        }

        /// <summary>
        /// Prints the loaded document without saving it, so the tray settings are not written back
        /// to srcfile.
        /// </summary>
        public void Print(string srcfile, PrinterSettings printerSetting, int firstPageTrayKind = 0, int otherPageTrayKind = 0)
        {
            try
            {
                Aspose.Words.DocumentBuilder builder = new Aspose.Words.DocumentBuilder(GetDocument(srcfile, false));
                // builder.PageSetup belongs to the section at the cursor, which is the first
                // section for a new builder. Later sections keep their own trays.
                builder.PageSetup.FirstPageTray = firstPageTrayKind;
                builder.PageSetup.OtherPagesTray = otherPageTrayKind;
                builder.Document.Print(printerSetting);
            }
            catch (Exception e)
            { throw e; }
        }

		/// <summary>
		/// Adds plain text and saves over srcfile in _SaveFormat. srcfile must exist.
		/// </summary>
		public void InsertText(string srcfile, string text, eInsert_Position pos)
		{
			try
			{
				Aspose.Words.DocumentBuilder builder = new Aspose.Words.DocumentBuilder(GetDocument(srcfile,false));
				switch(pos)
				{
					case eInsert_Position.BEGINNING:
						builder.MoveToDocumentStart();
						// Writeln ends the text with a paragraph break, so the existing first
						// paragraph stays separate from the new text.
						builder.Writeln(text);
						break;
					case eInsert_Position.END:
						builder.MoveToDocumentEnd();
						// An empty paragraph is started first, so the text does not join the
						// document's last paragraph.
						builder.Writeln(string.Empty);
						builder.Write(text);
						break;
				}
				builder.Document.Save(srcfile,_SaveFormat);
			}
			catch(Exception e)
			{ throw e; }
		}

		/// <summary>
		/// Same placement rules as InsertText, but text is parsed as HTML. The result is saved in
		/// _SaveFormat.
		/// </summary>
		public void InsertHtmlInDoc(string srcfile, string text, eInsert_Position pos)
		{
			try
			{
				Aspose.Words.DocumentBuilder builder = new Aspose.Words.DocumentBuilder(GetDocument(srcfile,false));
				switch(pos)
				{
					case eInsert_Position.BEGINNING:
						builder.MoveToDocumentStart();
						builder.InsertHtml(text);
						break;
					case eInsert_Position.END:
						builder.MoveToDocumentEnd();
						builder.Writeln(string.Empty);
						builder.InsertHtml(text);
						break;
				}
				builder.Document.Save(srcfile,_SaveFormat);
			}
			catch(Exception e)
			{ throw e; }
		}
	
		/// <summary>
		/// Loads the file as HTML, inserts the HTML fragment, and saves it again as HTML at the
		/// same path.
		/// </summary>
		public void InsertHtml(string htmlsrcfile, string text, eInsert_Position pos)
		{
			try
			{
				Aspose.Words.DocumentBuilder builder = new Aspose.Words.DocumentBuilder(GetHTMLDocument(htmlsrcfile));
				switch(pos)
				{
					case eInsert_Position.BEGINNING:
						builder.MoveToDocumentStart();
						builder.InsertHtml(text);
						break;
					case eInsert_Position.END:
						builder.MoveToDocumentEnd();
						builder.Writeln(string.Empty);
						builder.InsertHtml(text);
						break;
				}
				builder.Document.Save(htmlsrcfile,SaveFormat.Html);
			}
			catch(Exception e)
			{ throw e; }
		}

		/// <summary>
		/// Loads the file as MHTML, inserts the HTML fragment, and saves it again as MHTML at the
		/// same path.
		/// </summary>
		public void InsertMHtml(string mhtmlsrcfile, string text, eInsert_Position pos)
		{
			try
			{
				Aspose.Words.DocumentBuilder builder = new Aspose.Words.DocumentBuilder(GetMHTMLDocument(mhtmlsrcfile));
				switch(pos)
				{
					case eInsert_Position.BEGINNING:
						builder.MoveToDocumentStart();
						builder.InsertHtml(text);
						break;
					case eInsert_Position.END:
						builder.MoveToDocumentEnd();
						builder.Writeln(string.Empty);
						builder.InsertHtml(text);
						break;
				}
				builder.Document.Save(mhtmlsrcfile,SaveFormat.Mhtml);
			}
			catch(Exception e)
			{ throw e; }
		}

		public void InsertImage(string srcfile, string imagefile, eInsert_Position pos)
		{
			try
			{
				Aspose.Words.SaveFormat format = Aspose.Words.SaveFormat.Docx;
				FileInfo fi = new FileInfo(srcfile);
				string fileext = fi.Extension;
				// The extension picks both the loader and the save format. .htm and .html use
				// HTML, .mht and .mhtml use MHTML, and anything else loads by detection and is
				// saved as Docx.
				if (fileext.Equals(".htm", StringComparison.OrdinalIgnoreCase) || fileext.Equals(".html", StringComparison.OrdinalIgnoreCase))
				{ format = Aspose.Words.SaveFormat.Html; }
				else if (fileext.Equals(".mht", StringComparison.OrdinalIgnoreCase) || fileext.Equals(".mhtml", StringComparison.OrdinalIgnoreCase))
				{ format = Aspose.Words.SaveFormat.Mhtml; }
				else { format = Aspose.Words.SaveFormat.Docx; }
				Aspose.Words.Document doc = null;
				switch (format)
				{
					case Aspose.Words.SaveFormat.Html: doc = GetHTMLDocument(srcfile); break;
					case Aspose.Words.SaveFormat.Mhtml: doc = GetMHTMLDocument(srcfile); break;
					default: doc = GetDocument(srcfile, false); break;
				}
				DocumentBuilder builder = new DocumentBuilder(doc);
				switch(pos)
				{
					case eInsert_Position.BEGINNING:
						builder.MoveToDocumentStart();
						builder.InsertImage(imagefile);
						break;
					case eInsert_Position.END:
						builder.MoveToDocumentEnd();
						builder.Writeln(string.Empty);
						builder.InsertImage(imagefile);
						break;
				}
				builder.Document.Save(srcfile,format);
			}
			catch(Exception e)
			{ throw e; }
		}
		
		/// <summary>
		/// Overwrites filepath with a new document holding only data, always in the legacy Doc
		/// format whatever the extension. Returns true, or throws if the save fails.
		/// </summary>
		public bool InsertData(string filepath, string data)
		{
			bool blnResult = false;
			try
			{
				Aspose.Words.DocumentBuilder builder = new Aspose.Words.DocumentBuilder(new Aspose.Words.Document());
				builder.Write(data);
				builder.Document.Save(filepath,Aspose.Words.SaveFormat.Doc);
				blnResult = true;
			}
			catch(Exception e)
			{ throw e; }
			return blnResult;
		}
	
		/// <summary>
		/// Copies font name, far-east and ASCII names, locales, weight, colour, size, style,
		/// underline and script settings from SrcFont to the builder's current font.
		/// </summary>
		private void CopyFont(ref Aspose.Words.DocumentBuilder builder, ref Aspose.Words.Font SrcFont)
		{
			try
			{
				builder.Font.Name = SrcFont.Name;
				builder.Font.NameFarEast = SrcFont.NameFarEast;
				builder.Font.LocaleId = SrcFont.LocaleId;
				builder.Font.LocaleIdFarEast = SrcFont.LocaleIdFarEast;
				builder.Font.NameAscii = SrcFont.NameAscii;
				builder.Font.Bold = SrcFont.Bold;
				builder.Font.Color = SrcFont.Color;
				builder.Font.Italic = SrcFont.Italic;
				builder.Font.Scaling = SrcFont.Scaling;
				builder.Font.AllCaps = SrcFont.AllCaps;
				builder.Font.Size = SrcFont.Size;
				builder.Font.Style = SrcFont.Style;
				builder.Font.Underline = SrcFont.Underline;
				builder.Font.UnderlineColor = SrcFont.UnderlineColor;
				builder.Font.Superscript = SrcFont.Superscript;
				builder.Font.Subscript = SrcFont.Subscript;
			}
			catch(Exception e)
			{ throw e; }
		}


		/// <summary>
		/// Only the first section of each document is touched. Margins, page size, gutter, borders,
		/// line numbering and page numbering all come from the source.
		/// </summary>
		private void CopyPageSetup(ref Aspose.Words.Document docsrc,ref Aspose.Words.Document docdes)
		{
			try
			{
				Aspose.Words.PageSetup srcPageSetup = docsrc.FirstSection.PageSetup;
				Aspose.Words.PageSetup desPageSetup = docdes.FirstSection.PageSetup;
				desPageSetup.Bidi = srcPageSetup.Bidi;
				desPageSetup.BorderAlwaysInFront = srcPageSetup.BorderAlwaysInFront;
				desPageSetup.BorderSurroundsFooter = srcPageSetup.BorderSurroundsFooter;
				desPageSetup.BorderSurroundsHeader = srcPageSetup.BorderSurroundsHeader;
				desPageSetup.BottomMargin = srcPageSetup.BottomMargin;
				desPageSetup.FooterDistance = srcPageSetup.FooterDistance;
				desPageSetup.Gutter = srcPageSetup.Gutter;
				desPageSetup.HeaderDistance = srcPageSetup.HeaderDistance;
				desPageSetup.LeftMargin = srcPageSetup.LeftMargin;
				desPageSetup.LineNumberCountBy = srcPageSetup.LineNumberCountBy;
				desPageSetup.LineNumberDistanceFromText = srcPageSetup.LineNumberDistanceFromText;
				desPageSetup.LineStartingNumber = srcPageSetup.LineStartingNumber;
				desPageSetup.MirrorMargins = srcPageSetup.MirrorMargins;
				desPageSetup.PageHeight = srcPageSetup.PageHeight;
				desPageSetup.PageNumberStyle = srcPageSetup.PageNumberStyle;
				desPageSetup.PageStartingNumber = srcPageSetup.PageStartingNumber;
				desPageSetup.PageWidth = srcPageSetup.PageWidth;
				desPageSetup.RestartPageNumbering = srcPageSetup.RestartPageNumbering;
                desPageSetup.RightMargin = srcPageSetup.RightMargin;
                desPageSetup.RtlGutter = srcPageSetup.RtlGutter;
                desPageSetup.SuppressEndnotes = srcPageSetup.SuppressEndnotes;
                desPageSetup.TopMargin = srcPageSetup.TopMargin;
			}
			catch(Exception e)
			{ throw e; }
		}

		private void CopyBody(ref Aspose.Words.Document docsrc, ref Aspose.Words.Document docdes)
		{
			try
			{
				// The target's first-section body is removed before the source body is imported.
				// This avoids ending up with two bodies.
				docdes.FirstSection.Body.Remove();
				foreach (Aspose.Words.Node node in docsrc.FirstSection)
				{
					Aspose.Words.NodeType type = node.NodeType;
					if (type == Aspose.Words.NodeType.Body)
					{
						// ImportNode with KeepSourceFormatting carries the source styles into the
						// target document. A node from another document cannot be appended without
						// importing it first.
						Aspose.Words.Node newBody =	docdes.ImportNode(node, true, Aspose.Words.ImportFormatMode.KeepSourceFormatting);
						docdes.FirstSection.AppendChild(newBody);
					}	
				}
			}catch(Exception e)
			{ throw e;}
		}
		
		/// <summary>
		/// First removes every header from the target's first section, then copies headers from the
		/// source's first section following hftype. Footers are left alone.
		/// </summary>
		private void CopyHeader(ref Aspose.Words.Document docsrc, ref Aspose.Words.Document docdes, eHeaderFooterType hftype)
		{
			try
			{
				bool SetHeaderFirstType = ((hftype & eHeaderFooterType.FIRST) == eHeaderFooterType.FIRST);
				bool SetHeaderEvenType = ((hftype & eHeaderFooterType.EVEN) == eHeaderFooterType.EVEN);
				bool SetHeaderPrimaryType = ((hftype & eHeaderFooterType.PRIMARY) == eHeaderFooterType.PRIMARY) ;

				Aspose.Words.Section DesSection = docdes.FirstSection;
				Aspose.Words.NodeType Type;
				foreach (Aspose.Words.Node nodef in DesSection.Cast<Aspose.Words.Node>().ToList())
				{
					Type = nodef.NodeType;
					if(Type == Aspose.Words.NodeType.HeaderFooter)
					{
						Aspose.Words.HeaderFooter hf = (Aspose.Words.HeaderFooter) nodef;
						if (hf.IsHeader)
						{
							// The loop walks a snapshot of the section's children, so removing
							// items here does not skip the neighbour of a removed node.
							if (hf.HeaderFooterType == Aspose.Words.HeaderFooterType.HeaderFirst)	{ DesSection.HeadersFooters.Remove(nodef); }
							else if (hf.HeaderFooterType == Aspose.Words.HeaderFooterType.HeaderEven) { DesSection.HeadersFooters.Remove(nodef); }
							else if (hf.HeaderFooterType == Aspose.Words.HeaderFooterType.HeaderPrimary) { DesSection.HeadersFooters.Remove(nodef); }
						}
					}
				}

				Aspose.Words.Section SrcSection = docsrc.FirstSection;
				// Each source header is imported before it is examined. Its children are then
				// cloned into a new HeaderFooter of the required type, because the imported node
				// keeps the source's type.
				foreach (Aspose.Words.Node nodef in SrcSection)
				{
					Type = nodef.NodeType;
					if (Type == Aspose.Words.NodeType.HeaderFooter)
					{
						Aspose.Words.Node newnode =	docdes.ImportNode(nodef, true, Aspose.Words.ImportFormatMode.KeepSourceFormatting);
						Aspose.Words.HeaderFooter hf = (Aspose.Words.HeaderFooter) newnode;
						if (hf.IsHeader)
						{
							// Both the source's first-page and primary headers go into the
							// target's first-page header, whichever is met first. The later one
							// sees a header already there and adds nothing. Different-first-page
							// is turned on.
							if (SetHeaderFirstType)
							{
                                if (hf.HeaderFooterType == Aspose.Words.HeaderFooterType.HeaderFirst)
                                {
                                    Aspose.Words.HeaderFooter hF = docdes.FirstSection.HeadersFooters[Aspose.Words.HeaderFooterType.HeaderFirst];
                                    if (hF == null)
                                    {
                                        hF = new Aspose.Words.HeaderFooter(docdes, Aspose.Words.HeaderFooterType.HeaderFirst);
                                        for (int i = 0; i < hf.ChildNodes.Count; i++)
                                        {
                                            hF.AppendChild(hf.ChildNodes[i].Clone(true));
                                        }
                                        docdes.FirstSection.HeadersFooters.Add(hF);
                                    }
                                    docdes.FirstSection.PageSetup.DifferentFirstPageHeaderFooter = true;
                                }
                                if (hf.HeaderFooterType == Aspose.Words.HeaderFooterType.HeaderPrimary)
                                {
                                    Aspose.Words.HeaderFooter hF = docdes.FirstSection.HeadersFooters[Aspose.Words.HeaderFooterType.HeaderFirst];
                                    if (hF == null)
                                    {
                                        hF = new Aspose.Words.HeaderFooter(docdes, Aspose.Words.HeaderFooterType.HeaderFirst);
                                        for (int i = 0; i < hf.ChildNodes.Count; i++)
                                        {
                                            hF.AppendChild(hf.ChildNodes[i].Clone(true));
                                        }
                                        docdes.FirstSection.HeadersFooters.Add(hF);
                                    }
                                    docdes.FirstSection.PageSetup.DifferentFirstPageHeaderFooter = true;
                                }
							}
							else if (SetHeaderEvenType)
							{
								// The source's even header is appended as imported. Any other
								// source header fills the target's even header if none exists yet,
								// and odd/even pages are switched on.
								if (hf.HeaderFooterType == Aspose.Words.HeaderFooterType.HeaderEven)
								{ 
									docdes.FirstSection.AppendChild(newnode);
									docdes.FirstSection.PageSetup.OddAndEvenPagesHeaderFooter = true; 
								}
								else
								{
									Aspose.Words.HeaderFooter hF = docdes.FirstSection.HeadersFooters[Aspose.Words.HeaderFooterType.HeaderEven];
									if (hF == null)
									{
										hF = new Aspose.Words.HeaderFooter(docdes, Aspose.Words.HeaderFooterType.HeaderEven);
										for (int i = 0; i < hf.ChildNodes.Count; i++) { hF.AppendChild(hf.ChildNodes[i].Clone(true)); }
										docdes.FirstSection.PageSetup.OddAndEvenPagesHeaderFooter = true;
										docdes.FirstSection.HeadersFooters.Add(hF);
									}
								}
							}
							else if (SetHeaderPrimaryType)
							{
								// Primary header for all pages
								if (hf.HeaderFooterType == Aspose.Words.HeaderFooterType.HeaderPrimary)
								{
									// The source's primary header fills both the target's primary
									// and first-page headers if they are absent.
									// Different-first-page and odd/even are then both turned off,
									// so every page shows the primary header.
									Aspose.Words.HeaderFooter hF = docdes.FirstSection.HeadersFooters[Aspose.Words.HeaderFooterType.HeaderPrimary];
									Aspose.Words.HeaderFooter hF1;
									if (hF == null)
									{
										hF = new Aspose.Words.HeaderFooter(docdes, Aspose.Words.HeaderFooterType.HeaderPrimary);
										for (int i = 0; i < hf.ChildNodes.Count; i++) { hF.AppendChild(hf.ChildNodes[i].Clone(true)); }
										docdes.FirstSection.HeadersFooters.Add(hF);
									}
									hF1 = docdes.FirstSection.HeadersFooters[Aspose.Words.HeaderFooterType.HeaderFirst];
									if (hF1 == null)
									{
										hF1 = new Aspose.Words.HeaderFooter(docdes, Aspose.Words.HeaderFooterType.HeaderFirst);
										for (int i = 0; i < hf.ChildNodes.Count; i++) { hF1.AppendChild(hf.ChildNodes[i].Clone(true)); }
										docdes.FirstSection.HeadersFooters.Add(hF1);
									}
									docdes.FirstSection.PageSetup.OddAndEvenPagesHeaderFooter = false;
									docdes.FirstSection.PageSetup.DifferentFirstPageHeaderFooter = false;
								}
								// To set first page header
								if (hf.HeaderFooterType == Aspose.Words.HeaderFooterType.HeaderFirst)
								{
									Aspose.Words.HeaderFooter hF = docdes.FirstSection.HeadersFooters[Aspose.Words.HeaderFooterType.HeaderFirst];
									if (hF == null)
									{
										hF = new Aspose.Words.HeaderFooter(docdes, Aspose.Words.HeaderFooterType.HeaderFirst);
										for (int i = 0; i < hf.ChildNodes.Count; i++) { hF.AppendChild(hf.ChildNodes[i].Clone(true)); }
										// Different-first-page stays off here, so this first-page
										// header is stored but not shown unless that setting is
										// changed later.
										docdes.FirstSection.PageSetup.DifferentFirstPageHeaderFooter = false;
										docdes.FirstSection.HeadersFooters.Add(hF);
									}
								}
							}
						}
					}
				}
			}
			catch(Exception e)
			{ throw e;}
		}
		
		/// <summary>
		/// The footer counterpart of CopyHeader. It removes the target's first-section footers,
		/// then copies source footers according to hftype, leaving headers alone.
		/// </summary>
		private void CopyFooter(ref Aspose.Words.Document docsrc, ref Aspose.Words.Document docdes, eHeaderFooterType hftype)
		{
			try
			{
				bool SetFooterFirstType = ((hftype & eHeaderFooterType.FIRST) == eHeaderFooterType.FIRST);
				bool SetFooterEvenType = ((hftype & eHeaderFooterType.EVEN) == eHeaderFooterType.EVEN);
				bool SetFooterPrimaryType = ((hftype & eHeaderFooterType.PRIMARY) == eHeaderFooterType.PRIMARY) ;

				Aspose.Words.Section DesSection = docdes.FirstSection;
				Aspose.Words.NodeType Type;
				foreach (Aspose.Words.Node nodef in DesSection.Cast<Aspose.Words.Node>().ToList())
				{
					Type = nodef.NodeType;
					if(Type == Aspose.Words.NodeType.HeaderFooter)
					{
						Aspose.Words.HeaderFooter hf = (Aspose.Words.HeaderFooter) nodef;
						if (hf.IsHeader == false)
						{
							if (hf.HeaderFooterType == Aspose.Words.HeaderFooterType.FooterFirst)
							{ DesSection.HeadersFooters.Remove(nodef); }
							else if (hf.HeaderFooterType == Aspose.Words.HeaderFooterType.FooterEven)
							{ DesSection.HeadersFooters.Remove(nodef); }
							else if (hf.HeaderFooterType == Aspose.Words.HeaderFooterType.FooterPrimary)
							{ DesSection.HeadersFooters.Remove(nodef); }
						}
					}
				}

				Aspose.Words.Section SrcSection = docsrc.FirstSection;
				foreach (Aspose.Words.Node nodef in SrcSection)
				{
					Type = nodef.NodeType;
					if (Type == Aspose.Words.NodeType.HeaderFooter)
					{
						Aspose.Words.Node newnode =	docdes.ImportNode(nodef, true, Aspose.Words.ImportFormatMode.KeepSourceFormatting);
						Aspose.Words.HeaderFooter hf = (Aspose.Words.HeaderFooter) newnode;
						
						if (hf.IsHeader == false)
						{
							if (SetFooterFirstType)
							{
								if (hf.HeaderFooterType == Aspose.Words.HeaderFooterType.FooterFirst)
								{
									Aspose.Words.HeaderFooter hF  = docdes.FirstSection.HeadersFooters[Aspose.Words.HeaderFooterType.FooterFirst];
                                    if (hF == null)
                                    {
                                        hF = new Aspose.Words.HeaderFooter(docdes, Aspose.Words.HeaderFooterType.FooterFirst);
                                        for (int i = 0; i < hf.ChildNodes.Count; i++)
                                        {
                                            hF.AppendChild(hf.ChildNodes[i].Clone(true));
                                        }
                                        docdes.FirstSection.HeadersFooters.Add(hF);
                                    }
									// As in CopyHeader, the first-page and primary source footers
									// both go into the target's first-page footer, and
									// different-first-page is turned on.
									docdes.FirstSection.PageSetup.DifferentFirstPageHeaderFooter = true; 
								}
								if (hf.HeaderFooterType == Aspose.Words.HeaderFooterType.FooterPrimary)
								{
									Aspose.Words.HeaderFooter hF = docdes.FirstSection.HeadersFooters[Aspose.Words.HeaderFooterType.FooterFirst];
                                    if (hF == null)
                                    {
                                        hF = new Aspose.Words.HeaderFooter(docdes, Aspose.Words.HeaderFooterType.FooterFirst);
                                        for (int i = 0; i < hf.ChildNodes.Count; i++)
                                        {
                                            hF.AppendChild(hf.ChildNodes[i].Clone(true));
                                        }
                                        docdes.FirstSection.HeadersFooters.Add(hF);
                                    }
									docdes.FirstSection.PageSetup.DifferentFirstPageHeaderFooter = true; 
								}
							}
							else if (SetFooterEvenType)
							{
								if (hf.HeaderFooterType == Aspose.Words.HeaderFooterType.FooterEven)
								{ 
									docdes.FirstSection.AppendChild(newnode);
									docdes.FirstSection.PageSetup.OddAndEvenPagesHeaderFooter = true; 
								}
								else
								{
									Aspose.Words.HeaderFooter hF = docdes.FirstSection.HeadersFooters[Aspose.Words.HeaderFooterType.FooterEven];
									if (hF == null) 
									{ hF = new Aspose.Words.HeaderFooter(docdes, Aspose.Words.HeaderFooterType.FooterEven); }
                                    // In this branch the source footer's children are appended to
                                    // the target's even footer, which is created if absent. The
                                    // footer is then added to the section.
                                    for (int i = 0; i < hf.ChildNodes.Count; i++)
                                    {
                                        hF.AppendChild(hf.ChildNodes[i].Clone(true));
                                    }
									docdes.FirstSection.PageSetup.OddAndEvenPagesHeaderFooter = true;
									docdes.FirstSection.HeadersFooters.Add(hF);
								}
							}
							else if (SetFooterPrimaryType)
							{
								if (hf.HeaderFooterType == Aspose.Words.HeaderFooterType.FooterPrimary)
								{
									Aspose.Words.HeaderFooter hF = docdes.FirstSection.HeadersFooters[Aspose.Words.HeaderFooterType.FooterPrimary];
									Aspose.Words.HeaderFooter hF1;
									if (hF == null)
									{
										hF = new Aspose.Words.HeaderFooter(docdes, Aspose.Words.HeaderFooterType.FooterPrimary);
										for (int i = 0; i < hf.ChildNodes.Count; i++) { hF.AppendChild(hf.ChildNodes[i].Clone(true)); }
										docdes.FirstSection.HeadersFooters.Add(hF);
									}
									hF1 = docdes.FirstSection.HeadersFooters[Aspose.Words.HeaderFooterType.FooterFirst];
									if (hF1 == null)
									{
										hF1 = new Aspose.Words.HeaderFooter(docdes, Aspose.Words.HeaderFooterType.FooterFirst);
										for (int i = 0; i < hf.ChildNodes.Count; i++) { hF1.AppendChild(hf.ChildNodes[i].Clone(true)); }
										docdes.FirstSection.HeadersFooters.Add(hF1);
									}
									// Only odd/even is turned off in this primary branch.
									// Different-first-page keeps its earlier value.
									docdes.FirstSection.PageSetup.OddAndEvenPagesHeaderFooter = false;
								}
								if (hf.HeaderFooterType == Aspose.Words.HeaderFooterType.FooterFirst)
								{
									Aspose.Words.HeaderFooter hF = docdes.FirstSection.HeadersFooters[Aspose.Words.HeaderFooterType.FooterFirst];
									if (hF == null)
									{
										hF = new Aspose.Words.HeaderFooter(docdes, Aspose.Words.HeaderFooterType.FooterFirst);
										for (int i = 0; i < hf.ChildNodes.Count; i++) { hF.AppendChild(hf.ChildNodes[i].Clone(true)); }
										docdes.FirstSection.PageSetup.DifferentFirstPageHeaderFooter = false;
										docdes.FirstSection.HeadersFooters.Add(hF);
									}
								}
							}
						}
					}
				}
			}
			catch(Exception e)
			{ throw e;}
		}
		
		/// <summary>
		/// Loads filepath with its format detected. An empty file is first overwritten by a blank
		/// document in the format its extension implies. A missing file is created in _SaveFormat
		/// when createnew is true.
		/// </summary>
		private Aspose.Words.Document GetDocument(string filepath, bool createnew)
		{
			Aspose.Words.Document doc = null;
			try
			{
				if (File.Exists(filepath))
				{
					// The whole file is read just to test whether it has zero bytes. A zero-byte
					// file cannot be loaded as a document.
					if (File.ReadAllBytes(filepath).Length == 0)
					{
						DocumentBuilder builder = new DocumentBuilder();
						builder.Document.ViewOptions.ViewType = _ViewType;
						builder.Document.Save(filepath, GetFileSaveFormat(filepath));
					}
				}
				if (!File.Exists(filepath))
				{
					if (createnew)
					{
						DocumentBuilder builder = new DocumentBuilder();
						builder.Document.ViewOptions.ViewType = _ViewType;
						builder.Document.Save(filepath, _SaveFormat);
					}
					else
					{
						// FileNotFoundException derives from IOException, so the catch below turns
						// it into FileNotAccessibleException carrying the path.
						throw new FileNotFoundException(filepath);
					}
				}
                FileFormatInfo info = FileFormatUtil.DetectFileFormat(filepath);
                LoadOptions lo = new LoadOptions(string.Empty);
                // When detection returns Unknown, the file is loaded as RTF. The detected text
                // encoding is passed on as well.
                lo.LoadFormat = info.LoadFormat != LoadFormat.Unknown ? info.LoadFormat : LoadFormat.Rtf;
                lo.Encoding = info.Encoding;               
                doc = new Aspose.Words.Document(filepath, lo);
            }
			catch (IOException) { throw new FileNotAccessibleException(filepath); }
			catch (Aspose.Words.FileCorruptedException) { throw new FileCorruptedException(filepath); }
			catch(Exception e)
			{ throw e; }
			return doc;
		}

		/// <summary>
		/// Same empty-file handling as GetDocument, but a missing file always throws and the load
		/// format is forced to HTML.
		/// </summary>
		private Aspose.Words.Document GetHTMLDocument(string filepath)
		{
			Aspose.Words.Document doc = null;
			try
			{
				if(File.Exists(filepath))
				{
					if(File.ReadAllBytes(filepath).Length == 0)
					{
						DocumentBuilder builder = new DocumentBuilder();
						builder.Document.ViewOptions.ViewType = _ViewType;
						builder.Document.Save(filepath, GetFileSaveFormat(filepath));
					}
				}
				if(!File.Exists(filepath))
				{ throw new FileNotFoundException(filepath); }
				Aspose.Words.LoadOptions loadOptions = new Aspose.Words.LoadOptions(string.Empty);
				loadOptions.LoadFormat = Aspose.Words.LoadFormat.Html;
				doc = new Aspose.Words.Document(filepath,loadOptions);
			}
			catch(IOException){	throw new FileNotAccessibleException(filepath); }
			catch(Exception e)
			{throw e;}
			return doc;
		}

		/// <summary>
		/// Same empty-file handling as GetDocument, but a missing file always throws and the load
		/// format is forced to MHTML.
		/// </summary>
		private Aspose.Words.Document GetMHTMLDocument(string filepath)
		{
			Aspose.Words.Document doc = null;
			try
			{
				if(File.Exists(filepath))
				{
					if(File.ReadAllBytes(filepath).Length == 0)
					{
						DocumentBuilder builder = new DocumentBuilder();
						builder.Document.ViewOptions.ViewType = _ViewType;
						builder.Document.Save(filepath, GetFileSaveFormat(filepath));
					}
				}
				if(!File.Exists(filepath))
				{ throw new FileNotFoundException(filepath); }
				Aspose.Words.LoadOptions loadOptions = new Aspose.Words.LoadOptions(string.Empty);
				loadOptions.LoadFormat = Aspose.Words.LoadFormat.Mhtml;
				doc = new Aspose.Words.Document(filepath,loadOptions);
			}
			catch(IOException){	throw new FileNotAccessibleException(filepath); }
			catch(Exception e)
			{throw e;}
			return doc;
		}

		/// <summary>
		/// Parses one or more tables from a merge value shaped as
		/// label{{[[EZ-TABLE(options)rows]]}}. Options are comma-separated, rows are split on CRLF
		/// and cells on tabs. For example,
		/// Sales{{[[EZ-TABLE(1,2,true,false,false,false)A\tB\r\n1\t2]]}} gives the label "Sales",
		/// six options and the rows [A,B] and [1,2].
		/// </summary>
		internal void InsertMCTable(ref Aspose.Words.DocumentBuilder builder, string mergefieldvalue)
		{
			int iStart = 0;
			try
			{
				while (true)
				{
					int StartPos = mergefieldvalue.IndexOf("{{[[", iStart); //Start of first {{[[EZ-TABLE(
					int labelPos = mergefieldvalue.IndexOf("(", StartPos); //Start of first (
					int OptionPos = mergefieldvalue.IndexOf(")", labelPos); // End of FormatString
					//TableLabel
					int EndPos = mergefieldvalue.IndexOf("]]}}", OptionPos);
					string TableLabel = string.Empty;
					try
					{ TableLabel = mergefieldvalue.Substring(iStart, StartPos - iStart); }
					catch (ArgumentOutOfRangeException) { }
					// Everything between the parentheses is split on commas and passed to
					// CreateMCTable, which reads the first six entries.
					string[] FormatArray = mergefieldvalue.Substring(labelPos + 1, OptionPos - (labelPos + 1)).Split(new string[] { "," }, StringSplitOptions.None);
					//Data
					string[] split = mergefieldvalue.Substring(OptionPos + 1, EndPos - (OptionPos + 1)).Split(new string[] { "\r\n" }, StringSplitOptions.None);
					object[] data = new object[split.Length];
					for (int i = 0; i < split.Length; i++)
					{
						string[] split2 = split[i].Split(new char[] { '\t' }); //seperator '\t'
						data[i] = split2;
					}
					CreateMCTable(ref builder, TableLabel, FormatArray, data);
					// Stops when no further marker follows. Otherwise the next label starts six
					// characters after EndPos, which skips "]]}}" and the CRLF assumed to follow
					// it.
					iStart = mergefieldvalue.IndexOf("{{[[", EndPos);
					if (iStart == -1) { break; }
					string endTab = "]]}}" + "\r\n";
					iStart = EndPos + endTab.Length;
				}
			}
			catch (Exception e)
			{ throw e; }
		}

		/// <summary>
		/// Writes the label, if any, then a header row from rowdata[0] and one row for each
		/// remaining string[]. The cells are then formatted with FormatMCTable. The builder's
		/// space-after-auto setting is put back at the end.
		/// </summary>
		private void CreateMCTable(ref Aspose.Words.DocumentBuilder builder, string labelHead, string[] FormatArray, object[] rowdata)
		{
			try
			{
                // FormatArray needs at least six entries. The first two must parse as integers and
                // the next four as booleans such as "true" or "false"; otherwise Convert throws.
                int NumPages = Convert.ToInt32(FormatArray[0]);
                int EachPageColumn1 = Convert.ToInt32(FormatArray[1]);//NumColumn
                bool RepeatHeading = Convert.ToBoolean(FormatArray[2]);
                bool PageBreak = Convert.ToBoolean(FormatArray[3]);
                bool SpaceLine = Convert.ToBoolean(FormatArray[4]);
                bool ApplyAlternate = Convert.ToBoolean(FormatArray[5]);
               

				if(!(string.IsNullOrEmpty(labelHead)||labelHead.Equals("\r\n")) )
				{ builder.Writeln(labelHead); }
				Aspose.Words.PageSetup PS = builder.CurrentSection.PageSetup;

				Table table = builder.StartTable();
				builder.RowFormat.ClearFormatting();
				builder.CellFormat.ClearFormatting();
				builder.RowFormat.Alignment = Aspose.Words.Tables.RowAlignment.Center;
				// A positive first option lets rows auto-fit. Zero or a negative value turns
				// auto-fit off.
				if (NumPages > 0) { builder.RowFormat.AllowAutoFit = true; } else { builder.RowFormat.AllowAutoFit = false; }
				//Create Headers
				string data;
				string[] Headerdata = (string[])rowdata[0];
				bool value = builder.ParagraphFormat.SpaceAfterAuto;
				builder.ParagraphFormat.SpaceAfterAuto = true;
				builder.RowFormat.CellSpacing = .5;
				builder.RowFormat.HeightRule = HeightRule.Auto;
				builder.RowFormat.Alignment = RowAlignment.Left;
				// With RepeatHeading true, the header row repeats on each page the table spans.
				// The flag is cleared before the data rows are built.
				builder.RowFormat.HeadingFormat = RepeatHeading;
				// The usable width is the page width minus both side margins, shared equally among
				// the header columns. For a 595 pt page with 72 pt margins and 4 headers, that
				// gives 451 and about 112.75.
				double NetWidth = ((PS.PageWidth - PS.LeftMargin) - PS.RightMargin);
				double StandardWidth = (NetWidth / Headerdata.Length);
				for(int i = 0;i < Headerdata.Length;i++)
				{
					data = Headerdata[i].TrimStart(new char[]{'\n'});
					builder.InsertCell();
					builder.Write(data);
				}
				builder.EndRow();
				// Apply Styles to Table
				builder.CellFormat.ClearFormatting();
				builder.CellFormat.FitText = false;
				builder.CellFormat.WrapText = true;
				builder.RowFormat.HeadingFormat = false;
				
				for (int r=1;r<rowdata.Length;r++)
				{
					foreach (string strvalue in ((string[])rowdata[r]))
					{
						data = strvalue.TrimStart(new char[] { '\n' });
						builder.InsertCell();
						builder.Write(data.Trim());
					}
					builder.EndRow();
				}
				// Widths are set only after all rows exist, because FormatMCTable measures the
				// text of every run.
				FormatMCTable(table, NetWidth, StandardWidth);
				builder.Document.UpdateTableLayout();
				builder.EndTable();
				builder.CellFormat.ClearFormatting();
				builder.ParagraphFormat.SpaceAfterAuto = value;
			}
			catch(Exception e)
			{ throw e; }
		}

		/// <summary>
		/// Styles every cell with dotted blue-grey borders and sets widths from rough text-length
		/// estimates against standardwidth. The first and last rows get solid outer rules, and the
		/// first row is shaded.
		/// </summary>
		private void FormatMCTable(Table myTable, double tableWidth, double standardwidth)
		{
			try
			{
				double totalwidth = 0;
				double totallength = 0;
				double celllength = 0;
				int iColCount = 0;
				foreach (Row row in myTable.Rows)
				{
					totalwidth = 0; totallength = 0; iColCount = 0;
					foreach( Cell cell in row.Cells)
						foreach (Aspose.Words.Run run in cell.GetChildNodes(Aspose.Words.NodeType.Run, true))
						{
							// A run's width is estimated as its character count times font size
							// divided by 2. totalwidth collects the room left by short runs, and
							// iColCount counts runs wider than standardwidth.
							celllength = ((run.Text.Length) * (run.Font.Size))/2;
							totallength += celllength;
							if (celllength < standardwidth)
							{ totalwidth += (standardwidth - celllength); }
							if (celllength > standardwidth) { iColCount++; }
						}
                    foreach (Cell cell in row.Cells)
                    {
                        Double celltext = 0;
                        foreach (Aspose.Words.Run run in cell.GetChildNodes(Aspose.Words.NodeType.Run, true))
                        {
                            celltext += ((run.Text.Length) * (run.Font.Size)) / 2; } // To find Cell Content Space
						

                        // Only the row's last cell gets a dotted right border, so inner columns
                        // are separated by left borders alone.
                        if (cell.IsLastCell)
						{
                            cell.CellFormat.Borders.Right.LineStyle = LineStyle.Dot;
                            cell.CellFormat.Borders.Right.LineWidth = 1.0;
                            cell.CellFormat.Borders.Right.DistanceFromText = 1.5;
                            cell.CellFormat.Borders.Right.Color = SystemColors.MenuHighlight;
                            cell.CellFormat.Borders.Left.LineStyle = LineStyle.Dot;
                            cell.CellFormat.Borders.Left.LineWidth = 1.0;
                            cell.CellFormat.Borders.Left.Color = SystemColors.MenuHighlight;
                            cell.CellFormat.Borders.Bottom.LineStyle = LineStyle.Dot;
                            cell.CellFormat.Borders.Bottom.LineWidth = 1.0;
                            cell.CellFormat.Borders.Bottom.DistanceFromText = 1.5;
                            cell.CellFormat.Borders.Bottom.Color = SystemColors.MenuHighlight;
						}
                        else
						{
                            cell.CellFormat.Borders.Left.LineStyle = LineStyle.Dot;
							cell.CellFormat.Borders.Left.LineWidth = 1.0;
                            cell.CellFormat.Borders.Left.Color = SystemColors.MenuHighlight;
                            cell.CellFormat.Borders.Bottom.LineStyle = LineStyle.Dot;
                            cell.CellFormat.Borders.Bottom.LineWidth = 1.0;
                            cell.CellFormat.Borders.Bottom.DistanceFromText = 1.5;
                            cell.CellFormat.Borders.Bottom.Color = SystemColors.MenuHighlight;
						}

						// The last-row rule is set before the first-row styling. In a table with a
						// single row, the first-row bottom border of width 1.0 therefore wins.
						if (row.IsLastRow)
						{ cell.CellFormat.Borders.Bottom.LineStyle = LineStyle.Single; cell.CellFormat.Borders.Bottom.LineWidth = 1.5; cell.CellFormat.Borders.Bottom.Color = SystemColors.MenuHighlight; }

						if (row.IsFirstRow)
						{
							//Style cells
							cell.CellFormat.Borders.Top.LineStyle= LineStyle.Single;
							cell.CellFormat.Borders.Top.LineWidth= 1.5;
                            cell.CellFormat.Borders.Top.Color = SystemColors.MenuHighlight;
							cell.CellFormat.Borders.Bottom.LineStyle = LineStyle.Single;
							cell.CellFormat.Borders.Bottom.LineWidth = 1.0;
							cell.CellFormat.Borders.Bottom.Color	= SystemColors.MenuHighlight;
                            cell.CellFormat.Shading.BackgroundPatternColor = SystemColors.MenuBar;
						}
						//Reset cell width dynamically
						if (celltext != 0)
						{
							// Example with standardwidth 100 and 10 pt text: cells of 3 and 30
							// characters estimate 15 and 150, so totalwidth is 85 and iColCount is
							// 1. The 15 cell keeps 15 and becomes 20 wide. The 150 cell becomes
							// 100 + 85/1 = 185, then 190 wide.
							if (iColCount == 0) { celltext = standardwidth; }
							else if (row.IsFirstRow)
							{
								if (celltext > standardwidth) { celltext = standardwidth; }
							}
							else if (celltext > standardwidth)
							{
								if (totalwidth > 0) { celltext = standardwidth+ (totalwidth / iColCount); }
								else if (totallength > tableWidth) { celltext = standardwidth; }
							}
							cell.CellFormat.Width = celltext + 5;
						}
					}
				}
			}
			catch (Exception e)
			{ throw e; }
		}
		
		/// <summary>
		/// Maps .doc, .rtf, .htm/.html, .docx and .txt, ignoring case. Any other extension yields
		/// SaveFormat.Unknown.
		/// </summary>
		private Aspose.Words.SaveFormat GetFileSaveFormat(string filepath)
		{
			Aspose.Words.SaveFormat celltype = Aspose.Words.SaveFormat.Unknown;
			try { 
				FileInfo fi = new FileInfo(filepath);
				string fileext =fi.Extension;
				if(fileext.Equals(".doc",StringComparison.OrdinalIgnoreCase)) { celltype = Aspose.Words.SaveFormat.Doc; }
				else if (fileext.Equals(".rtf",StringComparison.OrdinalIgnoreCase)) { celltype = Aspose.Words.SaveFormat.Rtf; }
				else if (fileext.Equals(".html",StringComparison.OrdinalIgnoreCase)) { celltype = Aspose.Words.SaveFormat.Html; }
				else if (fileext.Equals(".htm",StringComparison.OrdinalIgnoreCase)) { celltype = Aspose.Words.SaveFormat.Html; }
				else if (fileext.Equals(".docx",StringComparison.OrdinalIgnoreCase)) { celltype = Aspose.Words.SaveFormat.Docx; }
				else if (fileext.Equals(".txt",StringComparison.OrdinalIgnoreCase)) { celltype = Aspose.Words.SaveFormat.Text; }
			}
			catch(Exception e)
			{ throw e; }
			return celltype;
		}

        /// <summary>
        /// Reset content of merge code field by specified System generated merge code value.Sets the merge code field value to MERGEFIELD merge code
        /// </summary>
        public bool ReplaceMergeCodeFields(string srcfile, Hashtable htMergeCode)
        {
            bool result = false;
            try
            {
                Aspose.Words.Document srcdoc = GetDocument(srcfile, false);
                // The collection is requested as non-live, so it is a fixed list that does not
                // shift while fields are rewritten.
                NodeCollection fieldStartNodes = srcdoc.GetChildNodes(NodeType.FieldStart, true, false);
                if (fieldStartNodes.Count > 0)
                {
                    foreach (FieldStart fieldstart in fieldStartNodes)
                    {
                        if (fieldstart.FieldType.Equals(Aspose.Words.Fields.FieldType.FieldMergeField))
                        {
                            // Each merge field start is wrapped in MergeField, given the whole
                            // hashtable as MergeCode, and rewritten through UpdateFieldCode.
                            MergeField mergeField = new MergeField(fieldstart);
                            mergeField.MergeCode = htMergeCode;
                            mergeField.UpdateFieldCode();
                            result = true;
                        }
                    }
                }
                // The file is saved only if at least one merge field was found. A document without
                // merge fields is left untouched and the method returns false.
                if (result) { srcdoc.Save(srcfile); }
            }
            catch (Exception e)
            { throw e; }
            return result;
        }

        /// <summary>
        /// Tries to load srcfile with its detected format. A load failure is rethrown rather than
        /// turned into false, so whenever the method returns, it returns true.
        /// </summary>
        public bool IsAsposeCompatible(string srcfile)
        {
            bool result = false;
            try
            {
                Aspose.Words.FileFormatInfo info = Aspose.Words.FileFormatUtil.DetectFileFormat(srcfile);
                Aspose.Words.LoadOptions lo = new Aspose.Words.LoadOptions(string.Empty);
                lo.LoadFormat = info.LoadFormat;
                Aspose.Words.Document srcdoc = new Aspose.Words.Document(srcfile, lo);
                result = true;
            }
            catch (Exception e)
            { throw e; }
            return result;
        }
		
		/// <summary>
		/// Loads docPath with default options and returns the library's page count, which needs a
		/// page layout pass.
		/// </summary>
		public int GetPageCount(string docPath) {
			int iReturn = 1;
			try {
				Aspose.Words.Document srcdoc = new Aspose.Words.Document(docPath);
				iReturn = srcdoc.PageCount;
			}
			catch(Exception e) {
				throw e;
			}
			return iReturn;
		}
		
		/// <summary>
		/// Looks only at the first section. The ref flags are only ever set to true, never reset,
		/// so callers must start them at false.
		/// </summary>
		public void HasHeaderFooter(string srcfile, ref bool hasHeader, ref bool hasFooter) {
			try {
				Document srcDoc = GetDocument(srcfile, false);
				if (srcDoc != null) {
					foreach (Node node in srcDoc.FirstSection) {
						NodeType type = node.NodeType;
						if (type == Aspose.Words.NodeType.HeaderFooter) {
							Aspose.Words.HeaderFooter headerfoot = (Aspose.Words.HeaderFooter) node;
							bool hasContent = false;
							foreach(Node cNode in headerfoot.ChildNodes) {
								// A header or footer counts as having content if any child has
								// non-blank text. A blank child also triggers a check for any
								// shape or table anywhere in that header or footer.
								if (!string.IsNullOrEmpty(cNode.Range.Text.Trim())) {
									hasContent = true;	
									break;
								} else {
									if (headerfoot.GetChildNodes(NodeType.Shape, true).Count > 0 || headerfoot.GetChildNodes(NodeType.Table, true).Count > 0) {
										hasContent = true;	
										break;
									}
								}
							}
							if (hasContent) {
								if (headerfoot.IsHeader) { hasHeader = true; } else { hasFooter = true; }
							}
						}
					}
				}
			}
			catch(Exception e) {
				throw e;
			}
		}
		/// <summary>
		/// Returns true for both legacy Doc and RTF. For every detected format, docType receives a
		/// readable description.
		/// </summary>
		public bool IsFormatRTF(string fileName, ref string docType) {
			bool retVal = false;
			try {
                Aspose.Words.FileFormatInfo info = Aspose.Words.FileFormatUtil.DetectFileFormat(fileName);
				switch(info.LoadFormat) {
					case Aspose.Words.LoadFormat.Doc:
						docType = "Microsoft Word 97-2003 document";
						retVal = true;
						break;
					case Aspose.Words.LoadFormat.Dot:
						docType = "Microsoft Word 97-2003 template";
						break;
					case Aspose.Words.LoadFormat.Docx:
						docType = "Office Open XML WordprocessingML Macro-Free Document.";
						break;
					case Aspose.Words.LoadFormat.Docm:
						docType = "Office Open XML WordprocessingML Macro-Enabled Document.";
						break;
					case Aspose.Words.LoadFormat.Dotx:
						docType = "Office Open XML WordprocessingML Macro-Free Template.";
						break;
					case Aspose.Words.LoadFormat.Dotm:
						docType = "Office Open XML WordprocessingML Macro-Enabled Template.";
						break;
					case Aspose.Words.LoadFormat.FlatOpc:
						docType = "Flat OPC document.";
						break;
					case Aspose.Words.LoadFormat.Rtf:
						docType = "RTF format.";
						retVal = true;
						break;
					case Aspose.Words.LoadFormat.WordML:
						docType = "Microsoft Word 2003 WordprocessingML format.";
						break;
					case Aspose.Words.LoadFormat.Html:
						docType = "HTML format.";
						break;
					case Aspose.Words.LoadFormat.Mhtml:
						docType = "MHTML (Web archive) format.";
						break;
					case Aspose.Words.LoadFormat.Odt:
						docType = "OpenDocument Text.";
						break;
					case Aspose.Words.LoadFormat.Ott:
						docType = "OpenDocument Text Template.";
						break;
					case Aspose.Words.LoadFormat.Unknown:
						 docType = "Unknown format.";
						break;
					default: docType = "Unknown format."; break;
				}
				
			} catch(Exception e) { 
				throw e;
			}
			return retVal;
		}
		
		/// <summary>
		/// Returns 0 when the document has no fields at all. Otherwise it returns 1 plus one for
		/// each NEXT field; for example, three NEXT fields give 4.
		/// </summary>
		public int GetLabelCount(string srcfile) {
			int iReturn = 0;
			try {
                Aspose.Words.Document srcdoc = new Aspose.Words.Document(srcfile);
                NodeCollection FieldStartNodes = srcdoc.GetChildNodes(NodeType.FieldStart, true);

                if (FieldStartNodes.Count > 0)
                {
                    iReturn++;
                    foreach (object nd in FieldStartNodes)
                    {
                        if (((FieldStart)nd).FieldType.Equals(Aspose.Words.Fields.FieldType.FieldNext))
                        {
                            iReturn++;
                        }
                    }
                }
			}
			catch(Exception e) {
				throw e;
			}
			return iReturn;
		}

        /// <summary>
        /// Handles a .docx file whose text is actually RTF markup that starts with {\rt but not
        /// {\rtf1. Everything before \ansi is replaced with a standard RTF opening, the text is
        /// parsed as RTF, and the result is saved back as Docx. Returns true only when this rewrite
        /// happens.
        /// </summary>
        public bool CorrectDocxContent(string srcfile)
        {
            bool retVal = false;
            try
            {
                if (Aspose.Words.FileFormatUtil.DetectFileFormat(srcfile).LoadFormat == LoadFormat.Docx)
                {
                    using (MemoryStream stream = new MemoryStream())
                    {
                        new Aspose.Words.Document(srcfile).Save(stream, SaveFormat.Text);
                        // The document is exported as plain text without a byte-order mark. This
                        // is how RTF markup stored as literal text becomes visible for the prefix
                        // check.
                        string str = new UTF8Encoding(false).GetString(stream.ToArray()).TrimStart();
                        if (str.StartsWith("{\\rt") && !str.StartsWith("{\\rtf1"))
                        {
                            int index = str.IndexOf(@"\ansi");
                            // When \ansi is missing or sits at position 0, the text is left
                            // unchanged but is still parsed as RTF.
                            if (index > 0)
                            {
                                str = @"{\rtf1\adeflang1025" + str.Remove(0, index);
                            }
                            using (Stream startstream = new MemoryStream(System.Text.Encoding.Default.GetBytes(str)))
                            {
                                LoadOptions a = new LoadOptions();
                                a.LoadFormat = LoadFormat.Rtf;
                                new Aspose.Words.Document(startstream, a).Save(srcfile, Aspose.Words.SaveFormat.Docx);
                                retVal = true;
                            }
                        }
                    }
                }
            }           
            catch (Exception e)
            {
                throw e;
            }
            return retVal;
        }

        /// <summary>
        /// Called from SaveAs before loading. It applies the same header repair as
        /// CorrectDocxContent to the raw text of an .rtf file and saves the result back as RTF. Any
        /// exception is swallowed and false is returned.
        /// </summary>
        public bool CorrectOldRTFContent(string srcfile)
        {
            bool retVal = false;
            try
            {
                if (Path.GetExtension(srcfile).ToLower().Equals(".rtf"))
                {
                    string str = File.ReadAllText(srcfile).TrimStart();
                    if (str.StartsWith("{\\rt") && !str.StartsWith("{\\rtf1"))
                    {
                        int index = str.IndexOf(@"\ansi");
                        if (index > 0)
                        {
                            str = @"{\rtf1\adeflang1025" + str.Remove(0, index);
                        }
                        // The repaired text is encoded with the system default code page before
                        // the RTF parser reads it.
                        using (Stream startstream = new MemoryStream(System.Text.Encoding.Default.GetBytes(str)))
                        {
                            LoadOptions a = new LoadOptions();
                            a.LoadFormat = LoadFormat.Rtf;
                            new Aspose.Words.Document(startstream, a).Save(srcfile, Aspose.Words.SaveFormat.Rtf);
                            retVal = true;
                        }
                    }
                }
            }
            catch(Exception)
            { }
            return retVal;

        }
    }
}
