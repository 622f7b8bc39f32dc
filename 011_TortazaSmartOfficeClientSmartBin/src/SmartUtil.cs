/*
 * Turns letter, envelope, label and image data received as strings or bytes into files under the
 * application's temp directories, unzipping first when asked. It also locates cached master
 * header, footer, letter and signature files and decides whether those caches are fresh against a
 * source file time or a server modified time. The remaining helpers rewrite ordinal-date merge
 * codes, split a mail address, strip name prefixes, build a context code, and pass RTF and DOCX
 * files to the Word wrapper. Each public method catches and logs its own exceptions, returning an
 * empty string or false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Security.Cryptography;

using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Collections.Generic;
using Tortaza.SmartOffice.Client.AsposeLibEx;
using Tortaza.SmartOffice.Client.SmartBinderPro.Constants;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartBinderPro
{
    class SmartUtil
    {
        /// <summary>
        /// Builds the cached signature path "Signature.&lt;ext&gt;" in the master signature temp
        /// folder, creating the folder if needed; the file itself is not created or checked here.
        /// Returns an empty string if building the path fails.
        /// </summary>
        public static string GetMasterSignatureFile(EnumInfo.FileExtension fileExt)
        {
            string filepath = string.Empty;

            try
            {
                string tempdir = Util.GetTempDirectory(EnumInfo.eDirectoryType.MASTER_SIGNATURE);
                DirectoryInfo di = new DirectoryInfo(tempdir);
                if (!di.Exists)
                {
                    Directory.CreateDirectory(di.FullName);
                }

                filepath = Path.Combine(tempdir, "Signature" + "." + fileExt.ToString());
            }
            catch (Exception err)
            {
                Util.LogException(err);
            }

            return filepath;
        }

        /// <summary>
        /// True only when the cached signature exists and its last write time is equal to or later
        /// than that of OriginalSignatureFile, so a newer source makes the cache stale and the
        /// caller must refresh it.
        /// </summary>
        public static bool IsLocalSignatureAvailable(string OriginalSignatureFile, EnumInfo.FileExtension fileExt)
        {
            bool exists = false;

            try
            {
                string filepath = GetMasterSignatureFile(fileExt);
                if (File.Exists(filepath))
                {
                    DateTime netTime = File.GetLastWriteTime(OriginalSignatureFile);

                    if (File.GetLastWriteTime(filepath) >= netTime)
                    {
                        exists = true;
                    }
                }
            }
            catch (Exception err)
            {
                Util.LogException(err);
            }

            return exists;
        }

        /// <summary>
        /// Writes letter content to a new file in the download temp folder and returns its path, or
        /// an empty string on any failure. Without a title the name is a type prefix plus an
        /// 8-character unique string plus the format's extension, e.g. "Envelope_" + unique +
        /// extension; with a title it is title + extension. When zip is true the data is treated as
        /// an archive, extracted, and its first file renamed to that name.
        /// </summary>
        public static string GetFileFromBytes(string filedata, string title, bool zip, EnumInfo.eLetterType lettertype, EnumInfo.eLetterFormat letterformat)
        {
            string filePath = string.Empty;

            try
            {
                string filename = string.Empty;
                // LETTER, FORM_LETTER, TEMPLATE, HEADER_FOOTER and any unlisted type share the
                // "Letter_" prefix; SaveRemovingPrefix strips these prefixes later.
                switch (lettertype)
                {
                    case EnumInfo.eLetterType.LETTER:
                    case EnumInfo.eLetterType.FORM_LETTER:
                    case EnumInfo.eLetterType.TEMPLATE:
                    case EnumInfo.eLetterType.HEADER_FOOTER:
                        filename = "Letter_";
                        break;
                    case EnumInfo.eLetterType.ENVELOPE:
                        filename = "Envelope_";
                        break;
                    case EnumInfo.eLetterType.LABEL:
                        filename = "Label_";
                        break;
                    default:
                        filename = "Letter_";
                        break;
                }
                string fileext = letterformat.GetExtension();
                string uniqueName = Util.GetUniqueString(8);
                string dir = Util.GetTempDirectory(EnumInfo.eDirectoryType.DOWNLOAD);
                string filetransd = string.IsNullOrEmpty(title) ? (filename + uniqueName + fileext) : (title + fileext);
                // 260 is the classic Windows path length limit and 25 leaves room for the extra
                // folder and separators added below; when the total gets close, the title is cut
                // to its first 20 characters, trimmed. filetransd is only used for this length
                // test.
                if (dir.Length + filetransd.Length + 25 >= 260)
                {
                    title = title.Substring(0, 20).Trim();
                }
                // The string is turned back into bytes with the system default ANSI code page, so
                // each character maps to one byte in that encoding before it is written.
                byte[] buffer = System.Text.Encoding.Default.GetBytes(filedata);

                if (zip)
                {
                    // The archive is written as "Letter<unique>.zip" directly in the download
                    // folder; any leftover file with that name is deleted first so stale bytes
                    // cannot remain past the new length.
                    string destZipfile = "Letter" + uniqueName + ".zip";
                    Util.MakeValidFileName(ref destZipfile);
                    destZipfile = Path.Combine(dir, destZipfile);
                    FileInfo fi = new FileInfo(destZipfile);
                    if (fi.Exists)
                        fi.Delete();

                    FileStream fs = new FileStream(destZipfile, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                    if (buffer != null)
                    {
                        fs.Write(buffer, 0, buffer.Length);
                    }
                    fs.Close();

                    // unzip file 
                    ZipHelper zh = new ZipHelper();
                    // Only the first file at the top level of the extracted folder is used, in the
                    // order Directory.GetFiles returns them; subfolders are not searched.
                    string unzippedFolder = zh.UnZip(destZipfile, true);
                    if (!string.IsNullOrEmpty(unzippedFolder))
                    {
                        fi = new FileInfo(Directory.GetFiles(unzippedFolder, "*", SearchOption.TopDirectoryOnly)[0]);
                        string newfilename = string.IsNullOrEmpty(title) ? (filename + uniqueName + fileext) : (title + fileext);
                        Util.MakeValidFileName(ref newfilename);
                        // If the extracted file already carries the target name (case ignored) it
                        // is returned in place; otherwise it is copied over to the new name,
                        // overwriting, and the original removed.
                        if (fi.Name.Equals(newfilename, StringComparison.OrdinalIgnoreCase))
                        {
                            filePath = fi.FullName;
                        }
                        else
                        {
                            filePath = Path.Combine(fi.DirectoryName, newfilename);
                            fi.CopyTo(filePath, true);
                            fi.Delete();
                        }
                    }
                }
                else
                {
                    string newfilename = string.Empty;
                    // Each uncompressed letter gets its own "Letter<unique>" subfolder, so a title
                    // that repeats across calls does not collide with an earlier file.
                    dir = Path.Combine(dir, "Letter" + uniqueName);
                    DirectoryInfo di = new DirectoryInfo(dir);
                    if (!di.Exists)
                    {
                        Directory.CreateDirectory(di.FullName);
                    }
                    newfilename = string.IsNullOrEmpty(title) ? (filename + uniqueName + fileext) : (title + fileext);
                    Util.MakeValidFileName(ref newfilename);

                    // Trailing spaces are removed from the base name only, e.g. "Report  .docx"
                    // becomes "Report.docx", which matters after the 20-character cut above can
                    // leave a space at the end.
                    string filewithoutextn = System.IO.Path.GetFileNameWithoutExtension(newfilename).TrimEnd(' ');
                    string extension = Path.GetExtension(newfilename);
                    newfilename = filewithoutextn + extension;
                    Util.LogMessage("Filename post conversion is " + newfilename);
                    newfilename = Path.Combine(dir, newfilename);
                    FileInfo fi = new FileInfo(newfilename);
                    if (fi.Exists)
                        fi.Delete();

                    FileStream fs = new FileStream(newfilename, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                    if (buffer != null)
                    {
                        fs.Write(buffer, 0, buffer.Length);
                    }
                    fs.Close();
                    filePath = newfilename;
                }
            }
            catch (Exception err)
            {
                Util.LogException(err);
                filePath = string.Empty;
            }
            return filePath;
        }

        /// <summary>
        /// Writes raw bytes to DOWNLOAD\&lt;unique&gt;\documentname and returns that path, or an
        /// empty string on failure. When zip is true the bytes are first saved as
        /// DOWNLOAD\Image_&lt;unique&gt;.zip, extracted, and the first top-level file is copied to
        /// the target path, after which the archive and extraction folder are deleted. The ref
        /// array is only read.
        /// </summary>
        public static string GetFileFromBytes(ref byte[] data, string documentname, bool zip)
        {
            string filePath = string.Empty;

            try
            {
                string txpAppDir = Util.GetTempDirectory(EnumInfo.eDirectoryType.DOWNLOAD);

                string uniqueName = Util.GetUniqueString(8);
                string tempFileName = txpAppDir + "\\" + uniqueName + "\\" + documentname;
                string zipfilename = txpAppDir + "\\Image_" + uniqueName + ".zip";

                // The per-call unique folder is created before any write so the uncompressed path
                // and the later CopyTo target both have an existing parent.
                if (!Directory.Exists(txpAppDir + "\\" + uniqueName))
                {
                    Directory.CreateDirectory(txpAppDir + "\\" + uniqueName);
                }

                FileInfo fi = new FileInfo(zip ? zipfilename : tempFileName);
                if (fi.Exists)
                    fi.Delete();

                FileStream fs = new FileStream(zip ? zipfilename : tempFileName, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                fs.Write(data, 0, data.Length);
                fs.Close();
                if (zip)
                {
                    ZipHelper zh = new ZipHelper();
                    string unzippedFolder = zh.UnZip(zipfilename, false);
                    fi = new FileInfo(Directory.GetFiles(unzippedFolder, "*", SearchOption.TopDirectoryOnly)[0]);
                    // CopyTo without overwrite is used; the target sits in the folder just created
                    // for this call.
                    fi.CopyTo(tempFileName);
                    fi.Delete();

                    fi = new FileInfo(zipfilename);
                    if (fi.Exists)
                        fi.Delete();

                    // Deleting the extraction folder recursively removes any other files the
                    // archive contained, leaving only the copied first file.
                    DirectoryInfo di = new DirectoryInfo(unzippedFolder);
                    di.Delete(true);

                }
                filePath = tempFileName;
            }
            catch (Exception err)
            {
                Util.LogException(err);
            }
            return filePath;
        }

        /// <summary>
        /// Returns the cached master file path TEMP(dirType)\LetterID\&lt;fixed name&gt;, creating
        /// the LetterID folder. Only MASTER_HEADER, MASTER_FOOTER and MASTER_LETTER have names; any
        /// other type returns an empty string with no folder created. The file names must match
        /// those in IsLocalFileAvailable because both build the same path.
        /// </summary>
        public static string GetMasterFile(string LetterID, EnumInfo.eDirectoryType dirType, bool createNew = false)
        {
            string filepath = string.Empty;

            try
            {
                //Get right filename. This will be helpful in future (in case we need to stick to other conventions during local saving).
                string localfilename = string.Empty;
                switch (dirType)
                {
                    case EnumInfo.eDirectoryType.MASTER_HEADER:
                        localfilename = "MasterHeader.docx";
                        break;
                    case EnumInfo.eDirectoryType.MASTER_FOOTER:
                        localfilename = "MasterFooter.docx";
                        break;
                    case EnumInfo.eDirectoryType.MASTER_LETTER:
                        localfilename = "MasterLetter.docx";
                        break;
                    default:
                        break;
                }

                if (string.IsNullOrEmpty(localfilename))
                {
                    return filepath;
                }

                string tempdir = Path.Combine(Util.GetTempDirectory(dirType), LetterID);
                DirectoryInfo di = new DirectoryInfo(tempdir);
                if (!di.Exists)
                {
                    Directory.CreateDirectory(di.FullName);
                }

                FileInfo fi = new FileInfo(Path.Combine(tempdir, localfilename));
                // With createNew an existing file is replaced by one holding just a CRLF in UTF-8,
                // giving callers an empty placeholder to write into; without it the path is
                // returned whether or not the file exists.
                if(createNew)
                {
                    if(fi.Exists)
                    { fi.Delete(); }
                    FileStream fs = fi.Create();
                    byte[] cleardata = Encoding.UTF8.GetBytes("\r\n");
                    fs.Write(cleardata, 0, cleardata.Length);
                    fs.Close();
                }
                filepath = fi.FullName;
            }
            catch (Exception err)
            {
                Util.LogException(err);
            }

            return filepath;
        }

        /// <summary>
        /// Reports whether the cached master file for LetterID and dirType exists, using the same
        /// folder and name scheme as GetMasterFile; unsupported types give false. With checkUpdate
        /// it also asks the server for the letter's modified time and accepts the cache only if the
        /// file was created strictly after it.
        /// </summary>
        public static bool IsLocalFileAvailable(string LetterID, EnumInfo.eDirectoryType dirType, bool checkUpdate)
        {
            bool exists = false;

            try
            {
                //Get right filename. This will be helpful in future (in case we need to stick to other conventions during local saving).
                string localfilename = string.Empty;
                switch (dirType)
                {
                    case EnumInfo.eDirectoryType.MASTER_HEADER:
                        localfilename = "MasterHeader.docx";
                        break;
                    case EnumInfo.eDirectoryType.MASTER_FOOTER:
                        localfilename = "MasterFooter.docx";
                        break;
                    case EnumInfo.eDirectoryType.MASTER_LETTER:
                        localfilename = "MasterLetter.docx";
                        break;
                    default:
                        break;
                }

                if(string.IsNullOrEmpty(localfilename))
                {
                    return exists;
                }

                FileInfo fi = new FileInfo(Path.Combine(Util.GetTempDirectory(dirType), LetterID, localfilename));
                if (fi.Exists)
                {
                    if (checkUpdate)
                    {
                        DataHelper dataHelper = new DataHelper();
                        // The server value is parsed for the current locale and then converted to
                        // local time so it can be compared with the file's local CreationTime;
                        // note the check uses creation time, not last write time.
                        DateTime networktime = Util.GetDateTimeForCurrentLocale(dataHelper.GetModifiedOnLetterById(LetterID));
                        DateTime filetime = networktime.ToLocalTime();
                        if (fi.CreationTime > filetime)
                        {
                            exists = true;
                        }
                    }
                    else
                    {
                        exists = true;
                    }
                }
            }
            catch (Exception err)
            {
                Util.LogException(err);
            }

            return exists;
        }

        /// <summary>
        /// Rewrites date merge codes in place so their values show an ordinal day.
        /// Globals.ORD_DATE_MERGECODES is a two-column table of merge code name and format pattern;
        /// for each code present with a non-empty value, the value is parsed as a date and replaced
        /// by the formatted text.
        /// </summary>
        public static void ConvertOrdinalDate(ref SmartObjectArray oMergeCodes)
        {
            try
            {
                int max = Globals.ORD_DATE_MERGECODES.GetLength(0);
                for (int i = 0; i < max; i++)
                {
                    string mcode = Globals.ORD_DATE_MERGECODES[i, 0];
                    string mcValue = Globals.ORD_DATE_MERGECODES[i, 1];

                    var mc = oMergeCodes.GetByAttrValue(MCValueSearch.COL_MERGECODE, mcode);
                    if (mc != null)
                    {
                        string mcodeValue = mc.GetAttrValue(MCValueSearch.COL_MERGECODEVALUE);
                        if (!string.IsNullOrEmpty(mcodeValue))
                        {
                            try
                            {
                                // Any value that fails to parse or format is caught by the empty
                                // handler below and left as it was, so one bad merge code does not
                                // stop the rest.
                                DateTime dtTime = DateTime.Parse(mcodeValue);
                                string conVert = string.Empty;

                                string[] fmtValues = new string[2];
                                string ordValue = string.Empty;

                                // The pattern is split around ORD_DATE_SPECIFIER: the part before
                                // and the part after are each applied as a .NET date format, with
                                // the ordinal day placed between them. For example, a before-part
                                // "MMMM " on 3 March gives "March " then "3rd", followed by the
                                // formatted after-part if any.
                                int ndx = mcValue.IndexOf(Globals.ORD_DATE_SPECIFIER);
                                if (ndx > -1)
                                {
                                    fmtValues[0] = mcValue.Substring(0, ndx);
                                    ndx = fmtValues[0].Length + Globals.ORD_DATE_SPECIFIER.Length;
                                    if (ndx < mcValue.Length)
                                    {
                                        fmtValues[1] = mcValue.Substring(ndx);
                                    }
                                    // "{0:dd}" yields a two-digit day such as "03", which
                                    // Convert.ToInt32 turns into 3 before the suffix is added.
                                    ordValue = ToOrdinalValue(Convert.ToInt32(string.Format("{0:dd}", dtTime)));
                                }
                                else
                                {
                                    // Without the specifier the whole pattern is a plain date
                                    // format and no ordinal is appended.
                                    fmtValues[0] = mcValue;
                                }

                                if (!string.IsNullOrEmpty(fmtValues[0]))
                                {
                                    // The composite format "{0:<pattern>}" is assembled from
                                    // pieces so the pattern from the table can be dropped between
                                    // the braces, e.g. pattern "yyyy" gives "{0:yyyy}".
                                    string xmcannouncement = string.Format("{0}{1}:{2}{3}", "{", "0", fmtValues[0], "}");
                                    conVert += string.Format(xmcannouncement, dtTime);
                                }
                                conVert += ordValue;
                                if (!string.IsNullOrEmpty(fmtValues[1]))
                                {
                                    string xmcannouncement = string.Format("{0}{1}:{2}{3}", "{", "0", fmtValues[1], "}");
                                    conVert += string.Format(xmcannouncement, dtTime);
                                }
                                // The merge code is only overwritten when something was produced,
                                // so an empty pattern leaves the original value.
                                if (!string.IsNullOrEmpty(conVert))
                                {
                                    mc.SetAttrValue(MCValueSearch.COL_MERGECODEVALUE, conVert);
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                Util.LogException(err);
            }
        }

        /// <summary>
        /// Appends the English ordinal suffix to a number and returns both as one string. Numbers
        /// whose last two digits are 11 to 13 take "th", otherwise the last digit decides: 1 "st",
        /// 2 "nd", 3 "rd", all else "th". E.g. 21 gives "21st", 112 gives "112th", 22 gives "22nd".
        /// </summary>
        public static string ToOrdinalValue(int number)
        {
            string conVert = string.Empty;

            try
            {
                if (number % 100 >= 11 && number % 100 <= 13)
                {
                    conVert = "th";
                }
                else
                {
                    switch (number % 10)
                    {
                        // Start with the most common extension - 'th'
                        default: conVert = "th"; break;
                        case 1: conVert = "st"; break;
                        case 2: conVert = "nd"; break;
                        case 3: conVert = "rd"; break;
                    }
                }
            }
            catch (Exception err)
            {
                Util.LogException(err);
            }

            return number + conVert;
        }

        /// <summary>
        /// Splits a string like "\"A B\" &lt;x&gt;" into mailid "x" and displayname "A B". Text
        /// between the first "&lt;" and the first "&gt;" is the mail id; text between the first two
        /// double quotes is the name. Both outputs are cleared first, so a null input leaves them
        /// empty after the logged exception.
        /// </summary>
        public static void GetMailAddress(string fulladdress, ref string mailid, ref string displayname)
        {
            try
            {
                mailid = string.Empty;
                displayname = string.Empty;
                /* To get mailid */
                int iStart = fulladdress.IndexOf("<");
                int iEnd = fulladdress.IndexOf(">");
                if ((iStart != -1) && (iEnd != -1))
                {
                    mailid = fulladdress.Substring(iStart + 1, iEnd - iStart - 1);
                }

                /* To get name */
                iStart = fulladdress.IndexOf("\"", 0);
                iEnd = fulladdress.IndexOf("\"", iStart + 1);
                if ((iStart != -1) && (iEnd != -1))
                {
                    displayname = fulladdress.Substring(iStart + 1, iEnd - iStart - 1);
                }
                // When no angle-bracket part is found the whole input is treated as the mail id,
                // so a bare address passes through unchanged.
                if (string.IsNullOrEmpty(mailid))
                    mailid = fulladdress;
            }
            catch (Exception err)
            {
                Util.LogException(err);
            }
        }

        /// <summary>
        /// Renames a file by dropping a leading "Letter_", "Envelope_" or "label_" prefix, matched
        /// case-insensitively with only the first match removed, and updates filepath to the new
        /// name. E.g. "Letter_Report.docx" becomes "Report.docx". Missing files are ignored.
        /// </summary>
        public static void SaveRemovingPrefix(ref string filepath)
        {
            try
            {
                if (!File.Exists(filepath))
                {
                    return;
                }
                string[] prefixes = { "Letter_", "Envelope_", "label_" }; //prefixes/this collection can be expanded!
                FileInfo fi = new FileInfo(filepath);
                string newnamefromoriginal = fi.Name;
                bool found = false;
                foreach (string prefix in prefixes)
                {
                    if (newnamefromoriginal.IndexOf(prefix, 0, System.StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        newnamefromoriginal = newnamefromoriginal.Substring(prefix.Length);
                        found = true;
                        break;
                    }

                }
                // The rename happens only if a prefix was found and the remaining name still has a
                // dot after its first character, so a name reduced to nothing or to just an
                // extension keeps its prefix.
                if (found && newnamefromoriginal.IndexOf(".") > 0)
                {
                    string destFilePath = (Path.Combine(fi.DirectoryName, newnamefromoriginal));
                    // The copy overwrites any file already holding the short name; if deleting the
                    // original then fails it is only logged, and filepath still points at the new
                    // copy.
                    File.Copy(filepath, destFilePath, true);
                    try { fi.Delete(); }
                    catch (Exception err) { Util.LogException(err); }
                    filepath = destFilePath;
                }
            }
            catch (Exception err)
            {
                Util.LogException(err);
            }
        }
        /// <summary>
        /// Builds a context tag only for link table 23; e.g. OfficeID 5, LinkTable 23, LinkID 77
        /// gives "[SO#5#23#77]". Any other table gives an empty string.
        /// </summary>
        public static string GetContextCode(long OfficeID, int LinkTable, long LinkID)
        {
            string contextCode = string.Empty;
            try
            {
                if (LinkTable == 23) //ACORD Form
                {
                    contextCode = string.Format("[SO#{0}#{1}#{2}]", OfficeID, LinkTable, LinkID);
                }
            }
            catch (Exception err)
            {
                Util.LogException(err);
            }
            return contextCode;
        }

        /// <summary>
        /// Converts an RTF file to DOCX through the Word wrapper, then uploads the result for
        /// LetterId. The output goes to OutputDir, created if absent, or else to a "Converted"
        /// subfolder beside the source, which is not created here. The DOCX path is returned only
        /// when the upload succeeds; a failed upload deletes the local file and an empty string is
        /// returned.
        /// </summary>
        public static string ConvertToDocx(string RtfFilePath, string LetterId, string OutputDir = "")
        {
            string convertedFilePath = string.Empty;
            try
            {
                FileInfo sfi = new FileInfo(RtfFilePath);
                string destinationDir = string.Empty;

                if (string.IsNullOrEmpty(OutputDir))
                {
                    destinationDir = System.IO.Path.Combine(sfi.Directory.FullName, "Converted");
                }
                else
                {
                    DirectoryInfo di = new DirectoryInfo(OutputDir);
                    if(!di.Exists)
                    {
                        Directory.CreateDirectory(di.FullName);
                    }
                    destinationDir = di.FullName;
                }
                string ddocx = Path.Combine(destinationDir, Path.GetFileNameWithoutExtension(RtfFilePath) + EnumInfo.eLetterFormat.MSWORD.GetExtension());
                Word word = new Word();
                word.SetSaveFormat = Word.eSaveFormat.DOCX;
                word.SaveAs(RtfFilePath, ddocx);
                if (File.Exists(ddocx))
                {
                    DataHelper dh = new DataHelper();
                    if (dh.UploadLetterDocx(LetterId, ddocx))
                    {
                        convertedFilePath = ddocx;
                    }
                    else
                    {
                        File.Delete(ddocx);
                    }
                }
            }
            catch (Exception err)
            {
                Util.LogException(err);
            }
            return convertedFilePath;
        }
        
        /// <summary>
        /// Asks the Word wrapper whether the file is RTF and logs the detected format; any failure
        /// is logged and reported as false.
        /// </summary>
        public static bool IsFormatRTF(string filename)
        {
            string currentFormat = string.Empty;
            bool isRTF = false;

            try
            {
                Util.LogMessage("Checking letter format");
                Word objWord = new Word();

                isRTF = objWord.IsFormatRTF(filename, ref currentFormat);
                Util.LogMessage("Current format is : " + currentFormat);
            }
            catch (Exception err)
            {
                Util.LogException(err);
            }

            return isRTF;
        }

        /// <summary>
        /// For files whose extension is ".docx" (case ignored) runs the Word wrapper's content
        /// correction and logs whether a change was made; other files are left untouched.
        /// </summary>
        public static void CorrectDocxContent(string filename)
        {
            try
            {
                if(Path.GetExtension(filename).ToLower() == ".docx")
                {
                    Word objWord = new Word();

                    if (objWord.CorrectDocxContent(filename))
                    {
                        Util.LogMessage("Wrong docx data content corrected.");
                    }
                    else
                    {
                        Util.LogMessage("Docx data correction not needed.");
                    }
                }
            }
            catch (Exception err)
            {
                Util.LogException(err);
            }
        }
    }
}
