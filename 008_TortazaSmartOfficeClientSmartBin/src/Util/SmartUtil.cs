/*
 * Static helpers for the binder client, and most of them catch their own exceptions, log them
 * through SIHelper.Instance, and return an empty string, false, DateTime.Now or the untouched ref
 * argument instead of throwing. GetTempDirectoryEx builds the folder tree under the system temp
 * path, and GetTempDirectory, GetFileFromBytes and every master-file method take their folders
 * from it. GetFileFromBytes writes downloaded letter bytes to disk, unzipping and converting RTF
 * to .docx through IsFormatRTF and Convert2Docx. It can then send the converted file back through
 * SIHelper requests, using GetFileData for the payload. The IsLocal…Available checks compare a
 * cached master file's creation time with the modified-on value fetched through DataHelper. The
 * remaining helpers convert dates, ordinals, booleans, Base64 and XML text, read and write binder
 * registry values, and position forms on the primary screen.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Net.Mail;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

using Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants;

using Tortaza.SmartOffice.Client.SmartOfficeClientLib;

using Tortaza.SmartOffice.Client.SmartBinderNotesLib;
using Tortaza.SmartOffice.Client.XceedLibEx;
using Tortaza.SmartOffice.Client.AsposeLibEx;

using Microsoft.Win32;
using Constants = Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants.Constants;

namespace Tortaza.SmartOffice.Client.SmartBinder.Util
{
    /// <summary>
    /// Holds only static members, so nothing in it carries per-instance state; the shared state it
    /// touches lives in SIHelper.Instance, the registry and the temp folders.
    /// </summary>
    internal class SmartUtil
    {
        #region Constructor

        /// <summary>
        /// Private, so the class cannot be instantiated from outside and is used only through its
        /// static methods.
        /// </summary>
        private SmartUtil()
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Logs to SmartBinder's log; the list and progress bar classes compiled in from 013 and 018
        /// call it as Util.LogException.
        /// </summary>
        public static void LogException(Exception ex)
        {
            // Forwards straight to the shared SIHelper logger, which every catch block in this
            // class also uses.
            SIHelper.Instance.LogException(ex);
        }

        /// <summary>
        /// Recolours the bitmap in place: the caller's Bitmap object is modified rather than
        /// replaced, even though it is passed by ref. It visits each pixel with GetPixel and
        /// SetPixel, so the cost grows with width times height. Any exception is swallowed without
        /// logging, and that leaves the bitmap partly recoloured up to the failing pixel.
        /// </summary>
        public static void ReplaceColor(ref Bitmap bmp, Color oldcolor, Color newcolor)
        {
            try
            {
                Size size = bmp.Size;
                for (int x = 0; x < size.Width; x++)
                {
                    for (int y = 0; y < size.Height; y++)
                    {
                        // ToArgb compares the packed 32-bit value, alpha included. A pixel with
                        // the same RGB as oldcolor but a different alpha is therefore left alone.
                        if (bmp.GetPixel(x, y).ToArgb() == oldcolor.ToArgb())
                            bmp.SetPixel(x, y, newcolor);
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Appends an English ordinal suffix to the number. Traces: 1 gives "1st", 22 gives "22nd",
        /// 11 gives "11th" and 113 gives "113th". For a negative input such as -1, both remainders
        /// are negative, so it falls to the default and gives "-1th".
        /// </summary>
        public static string ToOrdinalValue(int number)
        {
            string sRetVal = string.Empty;

            try
            {
                // The teens are checked on the last two digits before the last digit is
                // considered. For example, 111 % 100 = 11 yields "th" even though 111 % 10 is 1.
                if (number % 100 >= 11 && number % 100 <= 13)
                {
                    sRetVal = "th";
                }
                else
                {
                    // Only the last digit decides among st, nd and rd; digits 0 and 4 to 9 fall to
                    // "th".
                    switch (number % 10)
                    {
                        case 1: sRetVal = "st";
                            break;
                        case 2: sRetVal = "nd";
                            break;
                        case 3: sRetVal = "rd";
                            break;
                        default: sRetVal = "th";
                            break;
                    }
                }
            }
            catch(Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }

            // The suffix is still appended when the try block failed; sRetVal is then empty and
            // only the number is returned.
            return number +sRetVal;
        }

        /// <summary>
        /// Rewrites date merge-code values in place. ORD_DATE_MERGECODES rows give a merge-code
        /// name in column 0 and a date pattern in column 1. The pattern is split at the first
        /// ORD_DATE_SPECIFIER: the part before it is formatted as a .NET date format, then the day
        /// of the month with its ordinal suffix is added, then the part after it. Example: for a
        /// day of 22 in March, a pattern whose parts are "MMMM " and ", yyyy" gives "March 22nd, "
        /// followed by the year.
        /// </summary>
        public static void ConvertOrdinalDate(ref SmartObjectArray oMergeCodes)
        {
            try
            {
                // GetLength(0) is the row count of the two-dimensional constants table; each row
                // is handled on its own.
                int dataindex = Constants.ORD_DATE_MERGECODES.GetLength(0);
                for (int i = 0; i < dataindex; i++)
                {
                    string mergecode = Constants.ORD_DATE_MERGECODES[i, 0];
                    string formatpattern = Constants.ORD_DATE_MERGECODES[i, 1];

                    // Merge codes that are absent from the array, or that have an empty value, are
                    // skipped and keep their original value.
                    SmartObject oMC = oMergeCodes.GetByAttrValue(MCValueSearch.COL_MERGECODE, mergecode);
                    if (oMC == null)
                        continue;

                    string mcvalue = oMC.GetAttrValue(MCValueSearch.COL_MERGECODEVALUE);
                    if (string.IsNullOrEmpty(mcvalue))
                        continue;

                    // This inner try isolates each row, so an unparsable date or a bad pattern
                    // leaves that one merge code unchanged and the loop moves on.
                    try
                    {
                        // DateTime.Parse uses the current thread culture, so the same stored text
                        // can parse differently, or fail, on machines with different regional
                        // settings.
                        DateTime dtvalue = DateTime.Parse(mcvalue);

                        string sNewMCvalue = string.Empty;

                        // Slot 1 stays null when the pattern has no specifier or ends with it; the
                        // later IsNullOrEmpty checks treat null and empty alike.
                        string[] arrFormat = new string[2];
                        string sOrdinal = string.Empty;

                        // Only the first occurrence of the specifier is used; a second occurrence
                        // is passed on inside the trailing pattern part.
                        int spec = formatpattern.IndexOf(Constants.ORD_DATE_SPECIFIER);
                        if (spec > -1)
                        {
                            arrFormat[0] = formatpattern.Substring(0, spec);
                            // Since arrFormat[0].Length equals the old index, this moves spec to
                            // the first character after the specifier. For example, a specifier
                            // found at index 5 with a length of 2 gives 7.
                            spec = arrFormat[0].Length + Constants.ORD_DATE_SPECIFIER.Length;
                            if(spec< formatpattern.Length)
                                arrFormat[1] = formatpattern.Substring(spec);
                            // "{0:dd}" yields a two-digit day such as "05", and Convert.ToInt32
                            // turns it into 5, so the suffix becomes "5th" with no leading zero.
                            sOrdinal = ToOrdinalValue(Convert.ToInt32(string.Format("{0:dd}", dtvalue)));
                        }
                        else
                            arrFormat[0] = formatpattern;

                        if (!string.IsNullOrEmpty(arrFormat[0]))
                        {
                            // Builds a composite format "{0:pattern}" at run time. A pattern part
                            // containing a brace makes string.Format throw, which the inner catch
                            // turns into an unchanged value. A one-letter part such as "d" is read
                            // as a standard format, which gives the short date rather than the
                            // day.
                            string sFormat = string.Format("{0}{1}:{2}{3}", '{', "0", arrFormat[0], '}');
                            sNewMCvalue += string.Format(sFormat, dtvalue);
                        }
                        sNewMCvalue += sOrdinal;

                        // The trailing part is formatted separately, so date letters that appear
                        // after the specifier still format the same DateTime.
                        if (!string.IsNullOrEmpty(arrFormat[1]))
                        {
                            string sFormat = string.Format("{0}{1}:{2}{3}", '{', "0", arrFormat[1], '}');
                            sNewMCvalue += string.Format(sFormat, dtvalue);
                        }

                        // The value is written back only when something was produced, so a pattern
                        // that is only the specifier still stores the ordinal day.
                        if (!string.IsNullOrEmpty(sNewMCvalue))
                            oMC.SetAttrValue(MCValueSearch.COL_MERGECODEVALUE, sNewMCvalue);
                    }
                    catch (Exception) { }
                }
            }
            catch(Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Removes every character that Path.GetInvalidFileNameChars reports, one at a time,
        /// rescanning after each removal. Example: "a:b?.docx" becomes "ab.docx". Path separators
        /// are in that set, so only a bare file name should be passed. A null argument makes
        /// IndexOfAny throw; the exception is logged and the ref value is left as null.
        /// </summary>
        public static void MakeValidFileName(ref string filename)
        {
            try
            {
                char[] iffnchars = Path.GetInvalidFileNameChars();

                int iffnidx = filename.IndexOfAny(iffnchars);
                // The loop ends once IndexOfAny finds no invalid character; the result may be
                // empty if every character was invalid.
                while (iffnidx > -1)
                {
                    filename = filename.Remove(iffnidx, 1);
                    iffnidx = filename.IndexOfAny(iffnchars);
                }
            }
            catch(Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Returns the lower-cased culture name of the current thread, such as "ja-jp" or "en-us",
        /// by round-tripping through the culture's LCID. It returns an empty string if building the
        /// CultureInfo fails.
        /// </summary>
        public static string GetLocaleId()
        {
            string locale = string.Empty;
            try
            {
                int current_locale_id = Thread.CurrentThread.CurrentCulture.LCID;
                CultureInfo cinfo = new CultureInfo(current_locale_id);
                // The name is lower-cased here, so the locale checks below compare with
                // OrdinalIgnoreCase.
                locale = cinfo.Name.ToLower();
            }
            catch(Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }

            return locale;
		}

        /// <summary>
        /// Logs the detected locale on every call. It has no try block of its own, and it relies on
        /// GetLocaleId to return an empty string rather than throw.
        /// </summary>
        public static bool IsJapaneseLocale()
        {
            string sLocale = GetLocaleId();

            string sMsg = "Current System Locale : " + sLocale;
            SIHelper.Instance.LogMessage(sMsg);

            if (sLocale.Equals("ja-JP", StringComparison.OrdinalIgnoreCase))
                return true;

            return false;
        }
        /// <summary>
        /// Only these five region-specific Chinese names return true; any other zh name, such as a
        /// neutral or script culture, returns false.
        /// </summary>
        public static bool IsChineseLocale()
        {
            string sLocale = GetLocaleId();

            string sMsg = "Current System Locale : " + sLocale;
            SIHelper.Instance.LogMessage(sMsg);

            if (sLocale.Equals("zh-cn", StringComparison.OrdinalIgnoreCase))
                return true;
            if (sLocale.Equals("zh-hk", StringComparison.OrdinalIgnoreCase))
                return true;
            if (sLocale.Equals("zh-mo", StringComparison.OrdinalIgnoreCase))
                return true;
            if (sLocale.Equals("zh-sg", StringComparison.OrdinalIgnoreCase))
                return true;
            if (sLocale.Equals("zh-tw", StringComparison.OrdinalIgnoreCase))
                return true;

            return false;
        }

        /// <summary>
        /// Splits a display address into the mail id and the quoted display name, both returned
        /// through the ref arguments. Example: the input "Sales" &lt;box&gt; gives mailid "box" and
        /// displayname "Sales".
        /// </summary>
        public static void GetMailAddress(string fulladdress, ref string mailid, ref string displayname)
        {
            try
            {
                // Both outputs are cleared first, so on failure the caller gets empty strings
                // rather than stale values.
                mailid = string.Empty;
                displayname = string.Empty;

                // Only the first '<' and the first '>' are used. If '>' comes before '<', the
                // Substring length is negative and the method throws. The catch then leaves mailid
                // empty, and the fallback below is never reached.
                int idx = fulladdress.IndexOf("<");
                int edx = fulladdress.IndexOf(">");
                if (idx != -1 && edx != -1)
                    mailid = fulladdress.Substring(idx + 1, edx - idx - 1);

                // With no quote, idx is -1 and the guard below skips the display name; with a
                // single quote, edx is -1 and it is skipped as well.
                idx = fulladdress.IndexOf("\"", 0);
                edx = fulladdress.IndexOf("\"", idx + 1);
                if (idx != -1 && edx != -1)
                    displayname = fulladdress.Substring(idx + 1, edx - idx - 1);

                // Input without angle brackets is taken whole as the mail id, with the display
                // name left empty.
                if (string.IsNullOrEmpty(mailid))
                    mailid = fulladdress;
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Writes downloaded letter bytes under the download temp folder and returns the final
        /// local path, normally a .docx. The zip branch unzips, takes the first extracted file and
        /// renames it to the title. The plain branch writes into a fresh "Letter&lt;id&gt;"
        /// subfolder. Both run Convert2Docx, and when conversion happened and letterid2Update is
        /// set, the converted file is sent back once per id through SIHelper. An exception gives an
        /// empty string; an empty temp folder or a failed unzip also gives an empty string.
        /// </summary>
        public static string GetFileFromBytes(ref byte[] data, string title, bool zip, int lettertype, string letterid2Update = "")
        {
            string filename = string.Empty;

            try
            {
                // One base-36 suffix is shared by the zip name, the subfolder and any generated
                // title. It may be shorter than 8 characters, because GetUniqueString trims
                // leading zeros.
                string strUniqueID = GetUniqueString(8);

                // Uses the download folder without cleaning it, so earlier downloads stay beside
                // new ones.
                string tempDirPath = GetTempDirectoryEx(false, false);
                if (string.IsNullOrEmpty(tempDirPath))
                    return filename;

                if (!string.IsNullOrEmpty(title))
                {
                    string tmpname = title;
                    // 25 characters are reserved for the separator, the unique suffix and the
                    // extension against the 260-character path limit. Example: a 200-character
                    // temp path with a 40-character title gives 265, so the title is dropped and a
                    // generated name is used.
                    int fullpath = tempDirPath.Length + tmpname.Length + 25;
                    if (fullpath >= 260)
                        title = string.Empty;
                }

                if (string.IsNullOrEmpty(title))
                {
                    // The same mapping as GetLocalMasterFile applies: 3 is an envelope and 4 a
                    // label, and any other type is named as a letter. These prefixes are the ones
                    // SaveRemovingPrefix later strips.
                    switch (lettertype)
                    {
                        case 2: title = "Letter_" + strUniqueID;
                            break;
                        case 3: title = "Envelope_" + strUniqueID;
                            break;
                        case 4: title = "label_" + strUniqueID;
                            break;
                        default: title = "Letter_" + strUniqueID;
                            break;
                    }
                }

                bool blnIsConverted = false;
                string CompleteFilePath = string.Empty;

                // In the zip branch the payload is saved as an archive first; the readable letter
                // only exists after UnZip.
                if (zip)
                {
                    CompleteFilePath = "Letter" + strUniqueID + ".zip";
                    SmartUtil.MakeValidFileName(ref CompleteFilePath);

                    CompleteFilePath = Path.Combine(tempDirPath, CompleteFilePath);
                    FileInfo file = new FileInfo(CompleteFilePath);
                    // The old file is deleted first because FileMode.OpenOrCreate does not
                    // truncate. Otherwise a shorter payload would leave trailing bytes from the
                    // earlier file.
                    if (file.Exists)
                        file.Delete();

                    // A null data array still creates the file, but it is empty.
                    FileStream fStream = new FileStream(CompleteFilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                    if (data != null)
                        fStream.Write(data, 0, data.Length);
                    fStream.Close();

                    ZipHelper Zh = new ZipHelper();
                    // UnZip returns the extraction folder, or an empty string when nothing was
                    // extracted; in that case filename stays empty and is returned as such.
                    string unzipFolder = Zh.UnZip(CompleteFilePath);
                    if (!string.IsNullOrEmpty(unzipFolder))
                    {
                        string[] unzippedFiles = Directory.GetFiles(unzipFolder, "*", SearchOption.TopDirectoryOnly);
                        // Only the first top-level file is used. An empty folder makes this index
                        // throw, and the method returns an empty string. Directory.GetFiles does
                        // not define an order, so with several entries which one is taken is not
                        // fixed.
                        filename = unzippedFiles[0];

                        file = new FileInfo(filename);
                        string ext = string.Empty;
                        // The extension is chosen from the file content as judged by IsFormatRTF,
                        // not from the name inside the archive.
                        if (IsFormatRTF(file.FullName))
                            ext = ".rtf";
                        else
                            ext = ".docx";

                        string unzippedfilename = title + ext;
                        SmartUtil.MakeValidFileName(ref unzippedfilename);

                        filename = Path.Combine(file.DirectoryName, unzippedfilename);

                        // string.Equals is ordinal and case-sensitive, so names differing only in
                        // case are still copied and the original deleted.
                        if (!string.Equals(filename, file.FullName))
                        {
                            // Copy with overwrite, then delete: any existing file with the target
                            // name is replaced.
                            file.CopyTo(filename, true);
                            file.Delete();
                        }

                        // Convert2Docx changes filename to the .docx path only when the file was
                        // RTF, and it returns true only in that case; that flag gates the upload
                        // below.
                        blnIsConverted = SmartUtil.Convert2Docx(ref filename);

                        // Only the downloaded archive is removed; the extraction folder and the
                        // renamed letter remain.
                        FileInfo fi = new FileInfo(CompleteFilePath);
                        if (fi.Exists)
                            fi.Delete();
                    }
                }
                else
                {
                    // Each call gets its own subfolder named with the unique suffix, so two
                    // downloads with the same title do not overwrite each other.
                    tempDirPath = Path.Combine(tempDirPath, "Letter" + strUniqueID);

                    DirectoryInfo fd = new DirectoryInfo(tempDirPath);
                    if (!fd.Exists)
                        Directory.CreateDirectory(fd.FullName);

                    if (data == null)
                        CompleteFilePath = title + ".docx";
                    else
                    {
                        // The whole payload is decoded only to test the prefix: RTF text starts
                        // with "{\rtf". Anything else, including binary .docx data, is named
                        // .docx.
                        string sdata = Encoding.UTF8.GetString(data);
                        if (sdata.StartsWith("{\\rtf"))
                            CompleteFilePath = title + ".rtf";
                        else
                            CompleteFilePath = title + ".docx";
                    }
                    SmartUtil.MakeValidFileName(ref CompleteFilePath);

                    CompleteFilePath = Path.Combine(tempDirPath, CompleteFilePath);
                    FileInfo fileinfo = new FileInfo(CompleteFilePath);
                    if (fileinfo.Exists)
                        fileinfo.Delete();

                    FileStream fStream = new FileStream(CompleteFilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                    if (data != null)
                        fStream.Write(data, 0, data.Length);
                    fStream.Close();

                    // The written file is checked again by content. When it is RTF it is renamed
                    // to title + ".rtf" before conversion, which matters when the prefix test
                    // above chose .docx.
                    if (SmartUtil.IsFormatRTF(CompleteFilePath))
                    {
                        fileinfo = new FileInfo(CompleteFilePath);
                        // The RTF copy is placed in tempDirPath beside the downloaded file; the
                        // step is skipped when the name already matches.
                        string rtfname = title + ".rtf";
                        SmartUtil.MakeValidFileName(ref rtfname);
                        filename = Path.Combine(tempDirPath, rtfname);
                        if (!string.Equals(filename, fileinfo.FullName))
                        {
                            fileinfo.CopyTo(filename, true);
                            fileinfo.Delete();
                        }
                    }
                    else
                        filename = CompleteFilePath;

                    blnIsConverted = SmartUtil.Convert2Docx(ref filename);
                }

                // All three conditions must hold: a target id was given, a conversion actually
                // took place, and this id has not already been sent during the lifetime of
                // SIHelper.Instance.
                if (!string.IsNullOrEmpty(letterid2Update) & blnIsConverted &&!SIHelper.Instance.UpdatedLetterIDs.Contains(letterid2Update))
                {
                    SIHelper.Instance.LogMessage("Updating the letter :: " + letterid2Update + " to docx format in SO");

                    // The update request template is taken first and filled only after the
                    // letter's current modified-on value has been searched for.
                    XmlNode requestNode = SIHelper.Instance.GetRequestXML(SIRequestResponseIds.LETTER_UPDATE_RTF2DOCX);
                    DataHelper ud = new DataHelper();
                    string size = string.Empty;
                    string data4so = string.Empty;
                    // After conversion the file ends in .docx, so GetFileData sends it as is and
                    // does not build a new zip even when zip is true.
                    SmartUtil.GetFileData(filename, ref data4so, ref size, zip);
                    // A file that cannot be read gives no data, and the stored letter is then
                    // left as it is rather than overwritten with empty content.
                    if (string.IsNullOrEmpty(data4so))
                        return filename;

                    string sLetterId = letterid2Update;

                    // An id such as "12_3" becomes "Letter.12.3". Only the first two parts are
                    // used, so "12_3_4" also becomes "Letter.12.3". The unmodified id is kept in
                    // sLetterId for the duplicate check.
                    if (letterid2Update.Contains("_"))
                    {
                        string[] arrTmp = letterid2Update.Split('_');
                        letterid2Update = string.Format("Letter.{0}.{1}", arrTmp[0], arrTmp[1]);
                    }

                    // The letter's stored modified-on value is fetched so the update can send it
                    // back unchanged. When the search fails or returns no rows, the current UTC
                    // time is sent instead.
                    XmlNode reqNode = SIHelper.Instance.GetRequestXML(SIRequestResponseIds.LETTER_SEARCH_MODIFIEDON);
                    SIHelper.Instance.SetNodeValue(reqNode, LetterSearch.xpathLetterId, letterid2Update);

                    SmartObjectArray soArray = SIHelper.Instance.ProcessRequest(reqNode, SIRequestResponseIds.LETTER_SEARCH_MODIFIEDON);
                    SmartObject soLetter = null;
                    // soLetter is read only when the response status is OK and at least one row
                    // came back; otherwise it stays null.
                    if (SIHelper.Instance.IsResponseStatusOK)
                    {
                        if (soArray.Count > 0)
                            soLetter = soArray.GetAt(0);
                    }

                    SIHelper.Instance.SetNodeValue(requestNode, LetterUpdate.xpathLetterId, letterid2Update);
                    SIHelper.Instance.SetNodeValue(requestNode, LetterUpdate.xpathData, data4so);
                    SIHelper.Instance.SetNodeValue(requestNode, LetterUpdate.xpathLetterSize, size);
                    // The fallback timestamp uses the "yyyy-MM-dd hh:mm:ss" pattern on the UTC
                    // time; the found value is passed through as text without re-parsing.
                    SIHelper.Instance.SetNodeValue(requestNode, LetterUpdate.xpathModifiedOn, soLetter == null ? DateTime.Now.ToUniversalTime().ToString("yyyy-MM-dd hh:mm:ss") : soLetter.GetAttrValue(Constants.ATTR_MODIFIEDON));

                    SIHelper.Instance.ProcessRequest(requestNode, SIRequestResponseIds.LETTER_UPDATE_RTF2DOCX);

                    // The original id form is recorded after the request is sent, whatever its
                    // response, so later calls with the same id skip the upload.
                    SIHelper.Instance.UpdatedLetterIDs.Add(sLetterId);

                    SIHelper.Instance.LogMessage("Completed Updating format in SO");
                }
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
                // Any exception in the whole method yields an empty string, even if a file was
                // already written to disk.
                filename = string.Empty;
            }

            return filename;
        }

        /// <summary>
        /// Convenience overload; the created file then contains only a CRLF.
        /// </summary>
        public static string GetRequestFile()
        {
            return SmartUtil.GetRequestFile(string.Empty);
        }

        /// <summary>
        /// Creates request_&lt;suffix&gt;.ezd in the cache folder holding the UTF-8 bytes of data,
        /// written without a byte-order mark, and returns its full path. Null or empty data is
        /// written as CRLF, so the file is never zero-length. On failure it returns an empty
        /// string.
        /// </summary>
        public static string GetRequestFile(string data)
        {
            string filename = string.Empty;

            try
            {
                string strlogdir = SmartUtil.GetCacheDirectory();

                // The random suffix makes a clash unlikely, and the delete below handles one if it
                // happens.
                string uname = "request_" + SmartUtil.GetUniqueString(8) + ".ezd";
                string sfname = strlogdir + "\\" + uname;

                //Create Request File
                FileInfo file = new FileInfo(sfname);
                if (file.Exists)
                    file.Delete();

                FileStream lFile = file.Create();

                // Encoding.UTF8.GetBytes emits no preamble, so the file starts directly with the
                // data.
                byte[] info = Encoding.UTF8.GetBytes(string.IsNullOrEmpty(data) ? "\r\n" : data);
                lFile.Write(info, 0, info.Length);

                lFile.Close();
                lFile.Dispose();

                filename = file.FullName;
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }

            return filename;
        }

        /// <summary>
        /// Creates an empty response_&lt;suffix&gt;.ezd in the cache folder and returns its path.
        /// Both branches end with a zero-length file ready to be filled, and an empty string is
        /// returned on failure.
        /// </summary>
        public static string GetResponseFile()
        {
            string filename = string.Empty;

            try
            {
                string strlogdir = SmartUtil.GetCacheDirectory();

                string uname = "response_" + SmartUtil.GetUniqueString(8) + ".ezd";
                string sfname = strlogdir + "\\" + uname;

                //Create Response File
                FileInfo file = new FileInfo(sfname);
                // Both branches leave the same result; an existing file is deleted and recreated
                // rather than truncated.
                if (!file.Exists)
                {
                    FileStream lFile = file.Create();
                    lFile.Close();
                    lFile.Dispose();
                }
                else
                {
                    file.Delete();

                    FileStream lFile = file.Create();
                    lFile.Close();
                    lFile.Dispose();
                }

                filename = file.FullName;
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }

            return filename;
        }

        /// <summary>
        /// Removes the COM registration of the given type from HKEY_CLASSES_ROOT: the CLSID tree
        /// for its GUID, and then the ProgId tree named in it. Nothing is removed when the CLSID
        /// has no ProgId subkey. Exceptions, such as missing write access, are swallowed, and the
        /// root handle is closed in finally.
        /// </summary>
        public static void CleanRegistry(System.Type t)
        {
            RegistryKey root = Microsoft.Win32.Registry.ClassesRoot;
            try
            {
                // Builds the braced, upper-case GUID form used as the CLSID subkey name.
                string GUID = "{" + t.GUID.ToString().ToUpper() + "}";

                RegistryKey rvcmContainer = root.OpenSubKey(@"CLSID\" + GUID + @"\ProgId", false);
                if (rvcmContainer != null)
                {
                    // The ProgId is read before the CLSID tree is deleted, because deleting the
                    // tree also removes this value.
                    string progid = (string)rvcmContainer.GetValue("", String.Empty);
                    rvcmContainer.Close();

                    // CLSID is reopened writable, because DeleteSubKeyTree needs write access on
                    // the parent key.
                    rvcmContainer = root.OpenSubKey("CLSID\\", true);
                    if (rvcmContainer != null)
                    {
                        rvcmContainer.DeleteSubKeyTree(GUID);
                        rvcmContainer.Close();
                    }

                    // The ProgId tree is deleted only when a name was read; an empty default value
                    // leaves ProgId keys untouched.
                    if (!string.IsNullOrEmpty(progid))
                        root.DeleteSubKeyTree(progid);
                }
            }
            catch (Exception) { }
            finally
            {
                // The root handle is closed in finally, on every path through the method.
                root.Close();
            }
        }

        /// <summary>
        /// Returns &lt;temp&gt;\MasterFiles\Envelope\&lt;letterid&gt;\MasterEnvelope.docx, creating
        /// the folder when needed. With bNew, any existing file is replaced by a two-byte CRLF
        /// placeholder. Without it the path is returned whether or not the file exists. On failure
        /// it returns an empty string. IsLocalEnvelopeAvailable checks the same path.
        /// </summary>
        public static string GetMasterEnvelopeFile(bool bNew, string letterid)
        {
            string sFilePath = string.Empty;
            try
            {
                string sDataRoot = SmartUtil.GetTempDirectory();

                string sUserName = letterid;
                // The id is used directly as the folder name, so each envelope id gets its own
                // cache folder.
                string sUserDir = sDataRoot + @"\MasterFiles\Envelope\" + sUserName;

                DirectoryInfo dir = new DirectoryInfo(sUserDir);
                if (!dir.Exists)
                    Directory.CreateDirectory(dir.FullName);

                string textFilePath = sUserDir + @"\MasterEnvelope.docx";

                FileInfo sFile = new FileInfo(textFilePath);
                // Recreating the file also gives it a fresh creation time, which is the timestamp
                // the IsLocal…Available checks compare against the server.
                if (bNew)
                {
                    if (sFile.Exists)
                        sFile.Delete();

                    FileStream fStream = sFile.Create();
                    //  must write at least \r\n otherwise crash in NotesLib 
                    byte[] data = Encoding.UTF8.GetBytes("\r\n");
                    fStream.Write(data, 0, data.Length);
                    fStream.Close();
                }
                // The path is returned even when bNew is false and no file exists yet.
                sFilePath = sFile.FullName;
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
            return sFilePath;
        }

        /// <summary>
        /// Same pattern as the envelope file, under
        /// MasterFiles\Label\&lt;letterid&gt;\MasterLabel.docx; IsLocalLabelAvailable checks this
        /// path.
        /// </summary>
        public static string GetMasterLabelFile(bool bNew, string letterid)
        {
            string sFilePath = string.Empty;
            try
            {
                string sDataRoot = SmartUtil.GetTempDirectory();

                string sUserName = letterid;
                string sUserDir = sDataRoot + @"\MasterFiles\Label\" + sUserName;

                DirectoryInfo dir = new DirectoryInfo(sUserDir);
                if (!dir.Exists)
                    Directory.CreateDirectory(dir.FullName);

                string textFilePath = sUserDir + @"\MasterLabel.docx";

                FileInfo sFile = new FileInfo(textFilePath);
                if (bNew)
                {
                    if (sFile.Exists)
                        sFile.Delete();

                    FileStream fStream = sFile.Create();
                    //  must write at least \r\n otherwise crash in NotesLib 
                    byte[] data = Encoding.UTF8.GetBytes("\r\n");
                    fStream.Write(data, 0, data.Length);
                    fStream.Close();
                }
                sFilePath = sFile.FullName;
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
            return sFilePath;
        }

        /// <summary>
        /// Same pattern under MasterFiles\Letter\&lt;letterid&gt;\MasterLetter.docx;
        /// IsLocalLetterAvailable checks this path, and letter type 2 and unknown types map here.
        /// </summary>
        public static string GetMasterLetterFile(bool bNew, string letterid)
        {
            string sFilePath = string.Empty;
            try
            {
                string sDataRoot = SmartUtil.GetTempDirectory();

                string sUserName = letterid;
                string sUserDir = sDataRoot + @"\MasterFiles\Letter\" + sUserName;

                DirectoryInfo dir = new DirectoryInfo(sUserDir);
                if (!dir.Exists)
                    Directory.CreateDirectory(dir.FullName);

                string textFilePath = sUserDir + @"\MasterLetter.docx";

                FileInfo sFile = new FileInfo(textFilePath);
                if (bNew)
                {
                    if (sFile.Exists)
                        sFile.Delete();
                    
                    FileStream fStream = sFile.Create();
                    //  must write at least \r\n otherwise crash in NotesLib 
                    byte[] data = Encoding.UTF8.GetBytes("\r\n");
                    fStream.Write(data, 0, data.Length);
                    fStream.Close();
                }
                sFilePath = sFile.FullName;
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
            return sFilePath;
        }

        /// <summary>
        /// Same pattern for headers, under MasterFiles\Header\&lt;headerid&gt;\MasterHeader.docx;
        /// IsLocalHdrAvailable checks this path.
        /// </summary>
        public static string GetMasterHeaderFile(bool bNew, string headerid)
        {
            string sFilePath = string.Empty;
            try
            {
                string sDataRoot = SmartUtil.GetTempDirectory();

                string sUserName = headerid;
                string sUserDir = sDataRoot + @"\MasterFiles\Header\" + sUserName;

                DirectoryInfo dir = new DirectoryInfo(sUserDir);
                if (!dir.Exists)
                    Directory.CreateDirectory(dir.FullName);

                string textFilePath = sUserDir + @"\MasterHeader.docx";

                FileInfo sFile = new FileInfo(textFilePath);
                if (bNew)
                {
                    if (sFile.Exists)
                        sFile.Delete();

                    FileStream fStream = sFile.Create();
                    //  must write at least \r\n otherwise crash in NotesLib 
                    byte[] data = Encoding.UTF8.GetBytes("\r\n");
                    fStream.Write(data, 0, data.Length);
                    fStream.Close();
                }
                sFilePath = sFile.FullName;
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
            return sFilePath;
        }

        /// <summary>
        /// Same pattern for footers, under MasterFiles\Footer\&lt;footerid&gt;\MasterFooter.docx;
        /// IsLocalFtrAvailable checks this path.
        /// </summary>
        public static string GetMasterFooterFile(bool bNew, string footerid)
        {
            string sFilePath = string.Empty;
            try
            {
                string sDataRoot = SmartUtil.GetTempDirectory();

                string sUserName = footerid;
                string sUserDir = sDataRoot + @"\MasterFiles\Footer\" + sUserName;

                DirectoryInfo dir = new DirectoryInfo(sUserDir);
                if (!dir.Exists)
                    Directory.CreateDirectory(dir.FullName);

                string textFilePath = sUserDir + @"\MasterFooter.docx";

                FileInfo sFile = new FileInfo(textFilePath);
                if (bNew)
                {
                    if (sFile.Exists)
                        sFile.Delete();

                    FileStream fStream = sFile.Create();
                    //  must write at least \r\n otherwise crash in NotesLib 
                    byte[] data = Encoding.UTF8.GetBytes("\r\n");
                    fStream.Write(data, 0, data.Length);
                    fStream.Close();
                }
                sFilePath = sFile.FullName;
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
            return sFilePath;
        }

        /// <summary>
        /// Returns the path of the single shared signature file for the requested extension and
        /// creates only the folder, never the file. Any FileExtension value other than the four
        /// listed returns an empty string.
        /// </summary>
        public static string GetMasterSignatureFile(FileExtension fileExt)
        {
            string strRetVal = string.Empty;

            try
            {
                string strDir = SmartUtil.GetTempDirectory();
                string strSig = strDir + @"\MasterFiles\Signature";

                DirectoryInfo di = new DirectoryInfo(strSig);
                if (!di.Exists)
                    Directory.CreateDirectory(di.FullName);

                // Each case differs only in the file extension; there is no per-user or per-letter
                // subfolder for signatures.
                switch (fileExt)
                {
                    case FileExtension.RTF:
                        strRetVal = strSig + @"\Signature.rtf";
                        break;
                    case FileExtension.TXT:
                        strRetVal = strSig + @"\Signature.txt";
                        break;
                    case FileExtension.HTM:
                        strRetVal = strSig + @"\Signature.htm";
                        break;
                    case FileExtension.HTML:
                        strRetVal = strSig + @"\Signature.html";
                        break;
                }
            }
            catch(Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }

            return strRetVal;
        }

        /// <summary>
        /// True when the master signature for the extension exists and was written no earlier than
        /// the original file. Equal times count as current.
        /// </summary>
        public static bool IsLocalSignatureAvailable(string OriginalSignatureFile, FileExtension fileExt)
        {
            bool blnRetVal = false;

            try
            {
                string strMasterSig = SmartUtil.GetMasterSignatureFile(fileExt);

                if (File.Exists(strMasterSig))
                {
                    // File.GetLastWriteTime does not throw for a missing path; it reports the
                    // earliest file time, so any existing master then counts as current.
                    DateTime orgDate = File.GetLastWriteTime(OriginalSignatureFile);
                    DateTime dstDate = File.GetLastWriteTime(strMasterSig);

                    // The comparison is inclusive, so a copy made in the same clock tick as the
                    // original is still treated as up to date.
                    if (dstDate >= orgDate)
                        blnRetVal = true;
                }
            }
            catch(Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }

            return blnRetVal;
        }

        /// <summary>
        /// True when MasterLetter.docx exists and was created later than the letter's modified-on
        /// value on the server. It creates the folder as a side effect, and any failure returns
        /// false.
        /// </summary>
        public static bool IsLocalLetterAvailable(string letterid)
        {
            string sFilePath = string.Empty;

            try
            {
                string sDataRoot = SmartUtil.GetTempDirectory();

                string sUserName = letterid;
                string sUserDir = sDataRoot + @"\MasterFiles\Letter\" + sUserName;

                DirectoryInfo dir = new DirectoryInfo(sUserDir);
                if (!dir.Exists)
                    Directory.CreateDirectory(dir.FullName);

                string textFilePath = sUserDir + @"\MasterLetter.docx";
                FileInfo sFile = new FileInfo(textFilePath);

                if (sFile.Exists)
                {
                    // The local id uses underscores, while the server id uses dots with a
                    // "Letter." prefix. Example: "12_3" becomes "Letter.12.3".
                    string actLetterId = "Letter." + letterid.Replace("_", ".");

                    DataHelper ud = new DataHelper();
                    string attrModifiedOn = ud.GetModifiedOn4LetterById(actLetterId);
                    // Parsed with the current culture. If parsing fails, DateTime.Now comes back,
                    // and a file created before that moment then fails the check below, so the
                    // cached file is treated as stale.
                    DateTime dtETag = SmartUtil.GetDateTimeForCurrentLocale(attrModifiedOn);

                    // ToLocalTime treats a value of unspecified kind as UTC, so the server's text
                    // is taken as UTC unless it carries its own offset.
                    DateTime tmStampETag = dtETag.ToLocalTime();
                    DateTime tmSignFile = sFile.CreationTime;

                    // The file must be strictly newer; equal times count as stale and lead callers
                    // to fetch the letter again.
                    if (tmSignFile > tmStampETag)
                        return true;
                }
            }
            catch(Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }

            return false;
        }

        /// <summary>
        /// Same freshness test as for letters, applied to MasterLabel.docx; labels are looked up
        /// with the same "Letter." server id form.
        /// </summary>
        public static bool IsLocalLabelAvailable(string letterid)
        {
            string sFilePath = string.Empty;

            try
            {
                string sDataRoot = SmartUtil.GetTempDirectory();

                string sUserName = letterid;
                string sUserDir = sDataRoot + @"\MasterFiles\Label\" + sUserName;

                DirectoryInfo dir = new DirectoryInfo(sUserDir);
                if (!dir.Exists)
                    Directory.CreateDirectory(dir.FullName);

                string textFilePath = sUserDir + @"\MasterLabel.docx";
                FileInfo sFile = new FileInfo(textFilePath);

                if (sFile.Exists)
                {
                    string actLetterId = "Letter." + letterid.Replace("_", ".");

                    DataHelper ud = new DataHelper();
                    string attrModifiedOn = ud.GetModifiedOn4LetterById(actLetterId);
                    DateTime dtETag = SmartUtil.GetDateTimeForCurrentLocale(attrModifiedOn);

                    DateTime tmStampETag = dtETag.ToLocalTime();
                    DateTime tmSignFile = sFile.CreationTime;

                    if (tmSignFile > tmStampETag)
                        return true;
                }
            }
            catch(Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }

            return false;
        }

        /// <summary>
        /// Same freshness test applied to MasterEnvelope.docx; envelopes are looked up with the
        /// same "Letter." server id form.
        /// </summary>
        public static bool IsLocalEnvelopeAvailable(string letterid)
        {
            string sFilePath = string.Empty;

            try
            {
                string sDataRoot = SmartUtil.GetTempDirectory();

                string sUserName = letterid;
                string sUserDir = sDataRoot + @"\MasterFiles\Envelope\" + sUserName;

                DirectoryInfo dir = new DirectoryInfo(sUserDir);
                if (!dir.Exists)
                    Directory.CreateDirectory(dir.FullName);

                string textFilePath = sUserDir + @"\MasterEnvelope.docx";
                FileInfo sFile = new FileInfo(textFilePath);

                if (sFile.Exists)
                {
                    string actLetterId = "Letter." + letterid.Replace("_", ".");

                    DataHelper ud = new DataHelper();
                    string attrModifiedOn = ud.GetModifiedOn4LetterById(actLetterId);
                    DateTime dtETag = SmartUtil.GetDateTimeForCurrentLocale(attrModifiedOn);

                    DateTime tmStampETag = dtETag.ToLocalTime();
                    DateTime tmSignFile = sFile.CreationTime;

                    if (tmSignFile > tmStampETag)
                        return true;
                }
            }
            catch(Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }

            return false;
        }

        /// <summary>
        /// Same freshness test applied to MasterHeader.docx.
        /// </summary>
        public static bool IsLocalHdrAvailable(string headerid)
        {
            string sFilePath = string.Empty;

            try
            {
                string sDataRoot = SmartUtil.GetTempDirectory();

                string sUserName = headerid;
                string sUserDir = sDataRoot + @"\MasterFiles\Header\" + sUserName;

                DirectoryInfo dir = new DirectoryInfo(sUserDir);
                if (!dir.Exists)
                    Directory.CreateDirectory(dir.FullName);

                string textFilePath = sUserDir + @"\MasterHeader.docx";
                FileInfo sFile = new FileInfo(textFilePath);

                if (sFile.Exists)
                {
                    // Header ids are converted to the same "Letter." dotted form as letters before
                    // the modified-on lookup.
                    string actLetterId = "Letter." + headerid.Replace("_", ".");

                    DataHelper ud = new DataHelper();
                    string attrModifiedOn = ud.GetModifiedOn4LetterById(actLetterId);
                    DateTime dtETag = SmartUtil.GetDateTimeForCurrentLocale(attrModifiedOn);

                    DateTime tmStampETag = dtETag.ToLocalTime();
                    DateTime tmSignFile = sFile.CreationTime;

                    if (tmSignFile > tmStampETag)
                        return true;
                }
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }

            return false;
        }

        /// <summary>
        /// Same freshness test applied to MasterFooter.docx, using the same "Letter." dotted server
        /// id form.
        /// </summary>
        public static bool IsLocalFtrAvailable(string footerid)
        {
            string sFilePath = string.Empty;

            try
            {
                string sDataRoot = SmartUtil.GetTempDirectory();

                string sUserName = footerid;
                string sUserDir = sDataRoot + @"\MasterFiles\Footer\" + sUserName;

                DirectoryInfo dir = new DirectoryInfo(sUserDir);
                if (!dir.Exists)
                    Directory.CreateDirectory(dir.FullName);

                string textFilePath = sUserDir + @"\MasterFooter.docx";
                FileInfo sFile = new FileInfo(textFilePath);

                if (sFile.Exists)
                {
                    string actLetterId = "Letter." + footerid.Replace("_", ".");

                    DataHelper ud = new DataHelper();
                    string attrModifiedOn = ud.GetModifiedOn4LetterById(actLetterId);
                    DateTime dtETag = SmartUtil.GetDateTimeForCurrentLocale(attrModifiedOn);

                    DateTime tmStampETag = dtETag.ToLocalTime();
                    DateTime tmSignFile = sFile.CreationTime;

                    if (tmSignFile > tmStampETag)
                        return true;
                }
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }

            return false;
        }

        /// <summary>
        /// Dispatches on the letter type: 3 is an envelope, 4 a label, and anything else, including
        /// 2, a letter. Headers and footers are not reachable through this switch.
        /// </summary>
        public static bool IsLocalMasterFileAvailable(string letterid, int nLetterType)
        {
            bool blnRetVal = false;

            try
            {
                switch (nLetterType)
                {
                    case 3: blnRetVal = IsLocalEnvelopeAvailable(letterid);
                        break;
                    case 4: blnRetVal = IsLocalLabelAvailable(letterid);
                        break;
                    default: blnRetVal = IsLocalLetterAvailable(letterid);
                        break;
                }
            }
            catch(Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }

            return blnRetVal;
        }

        /// <summary>
        /// Uses the same type mapping as IsLocalMasterFileAvailable, so a check and a fetch for one
        /// letter resolve to the same file.
        /// </summary>
        public static string GetLocalMasterFile(bool bNew, string letterid, int nLetterType)
        {
            string MasterFilePath = string.Empty;

            try
            {
                switch (nLetterType)
                {
                    case 3: MasterFilePath = GetMasterEnvelopeFile(bNew, letterid);
                        break;
                    case 4: MasterFilePath = GetMasterLabelFile(bNew, letterid);
                        break;
                    default: MasterFilePath = GetMasterLetterFile(bNew, letterid);
                        break;
                }
            }
            catch(Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }

            return MasterFilePath;
        }

        /// <summary>
        /// Reads the printing flag from the binder key under HKEY_CURRENT_USER. A missing value
        /// counts as 0. Any value above zero means printing is in progress.
        /// </summary>
        public static bool IsPrinting()
        {
            bool retVal = false;

            try
            {
                object Oflag = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, SmartBinderConstants.Constants.RegPath_SmartOffice_Binder, SmartBinderConstants.Constants.RegKey_PrintingStatus);
                // A missing value becomes a boxed 0 so the cast below succeeds.
                if (Oflag == null)
                    Oflag = 0;

                // The unboxing cast needs a stored DWORD; a value of another type throws, which is
                // logged and yields false.
                retVal = ((int)Oflag > 0 ? true : false);
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }

            return retVal;
        }

        /// <summary>
        /// Stores 1 or 0 as a DWORD, which is the type IsPrinting expects, and logs the new state.
        /// </summary>
        public static void SetPrintingStatus(bool Set)
        {
            try
            {
                Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.SetRegValue(Microsoft.Win32.Registry.CurrentUser, SmartBinderConstants.Constants.RegPath_SmartOffice_Binder, SmartBinderConstants.Constants.RegKey_PrintingStatus, (Set ? 1 : 0), Microsoft.Win32.RegistryValueKind.DWord);

                string sMsg = "Printing Status set - " + Set.ToString();
                SIHelper.Instance.LogMessage(sMsg);
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Overwrites the RegKey_LNPassword value with an empty string rather than deleting it, so
        /// the value stays present but empty.
        /// </summary>
        public static void CleanLNPassword()
        {
            try
            {
                Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.SetRegValue(Microsoft.Win32.Registry.CurrentUser, SmartBinderConstants.Constants.RegPath_SmartOffice_Binder, SmartBinderConstants.Constants.RegKey_LNPassword, string.Empty, Microsoft.Win32.RegistryValueKind.String);
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Returns the inner text of the first element with the given tag name anywhere in the
        /// document, or an empty string when there is none. The name is matched as written, prefix
        /// included. The document object is not replaced despite the ref.
        /// </summary>
        public static string GetNodeValue(ref XmlDocument xmldoc, string tagname)
        {
            string strRetVal = string.Empty;

            try
            {
                XmlNodeList nl = xmldoc.GetElementsByTagName(tagname);
                if (nl.Count > 0)
                    strRetVal = nl[0].InnerText;
            }
            catch(Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }

            return strRetVal;
        }

        /// <summary>
        /// Sets the inner text of only the first matching element, replacing any child nodes it
        /// had. No element is created when the tag is missing.
        /// </summary>
        public static void SetNodeValue(ref XmlDocument xmldoc, string tagname, string value)
        {
            try
            {
                XmlNodeList nl = xmldoc.GetElementsByTagName(tagname);
                if (nl.Count > 0)
                    nl[0].InnerText = value;
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// A thin wrapper that adds logging; an empty string means the library call threw.
        /// </summary>
        public static string GetUniqueNo()
        {
            string uniqueNo = string.Empty;
            try
            {
                uniqueNo = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetUniqueNo();
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }

            return uniqueNo;
		}

        /// <summary>
        /// Builds a base-36 string from the low 63 bits of the first eight bytes of a new GUID.
        /// Digits are filled from the right into nBit slots, and any higher digits are dropped.
        /// Example: a value of 1295 with nBit 3 gives slots [0, 35, 35], which is "0ZZ" and then
        /// "ZZ" after trimming. nBit 0 gives an empty string, and a negative nBit throws, which is
        /// logged and returns an empty string.
        /// </summary>
        public static string GetUniqueString(int nBit)
        {
            string strId = string.Empty;

            try
            {
                char[] chars = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z' };

                // Only the first eight of the GUID's sixteen bytes are used.
                byte[] b = Guid.NewGuid().ToByteArray();
                // The sign bit is masked off so the value is never negative and the loop runs.
                long value = BitConverter.ToInt64(b, 0) & long.MaxValue;
                // 36 symbols give base 36: digits first, then letters A to Z.
                long targetBase = chars.Length;

                // Unfilled slots keep their default 0, which becomes the character '0' and is
                // later trimmed.
                int[] result = new int[nBit];
                int workingIndex = nBit;

                // Stops when the value runs out or all slots are filled. With nBit 8 and a large
                // value, only the lowest eight base-36 digits are kept.
                while (value > 0 && workingIndex > 0)
                {
                    int rem = (int)(value % targetBase);
                    value /= targetBase;
                    result[--workingIndex] = rem;
                }

                // Each slot index maps to one character from the table.
                for (int i = 0; i < result.Length; i++)
                    strId += chars[result[i]].ToString();

                // Leading zeros are stripped, so the result can be shorter than nBit, or empty for
                // a zero value. Callers use it only as a name suffix.
                strId = strId.TrimStart('0');
            }
            catch(Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }

            return strId;
        }

        /// <summary>
        /// Returns the parent of the upload folder, the shared temp folder under which MasterFiles
        /// is placed. It creates the upload folder as a side effect, and returns an empty string if
        /// that fails.
        /// </summary>
        public static string GetTempDirectory()
        {
            string strRetVal = string.Empty;

            try
            {
                string tmpdir = SmartUtil.GetTempDirectoryEx(true, false);
                if (string.IsNullOrEmpty(tmpdir))
                    return strRetVal;

                DirectoryInfo dd = new DirectoryInfo(tmpdir);
                // The upload folder sits one level below the shared temp folder, so its parent is
                // that folder.
                strRetVal = dd.Parent.FullName;
            }
            catch(Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }

            return strRetVal;
        }

        /// <summary>
        /// Builds &lt;system temp&gt;\ROOT\LOG\TEMP\ followed by the upload or download name from
        /// the constants, and creates it when missing. With bClean, an existing folder is deleted
        /// with all its contents and recreated. Any failure returns an empty string, which callers
        /// treat as no folder.
        /// </summary>
        public static string GetTempDirectoryEx(bool bUpload, bool bClean)
        {
            // Path.GetTempPath ends with a separator, so the constants are appended directly.
            string dirpath = Path.GetTempPath() + SmartBinderConstants.Constants.DIR_ROOT_NAME + @"\" + SmartBinderConstants.Constants.DIR_LOG_NAME + @"\" + SmartBinderConstants.Constants.DIR_TEMP_NAME;

            try
            {
                if (bUpload)
                    dirpath = dirpath + @"\" + SmartBinderConstants.Constants.DIR_UPLOAD_NAME;
                else
                    dirpath = dirpath + @"\" + SmartBinderConstants.Constants.DIR_DOWNLOAD_NAME;

                DirectoryInfo directory = new DirectoryInfo(dirpath);
                if (!directory.Exists)
                    Directory.CreateDirectory(directory.FullName);
                else
                {
                    // Cleaning applies only to an existing folder; a newly created one is already
                    // empty.
                    if (bClean)
                    {
                        try
                        {
                            directory.Delete(true);
                            Directory.CreateDirectory(directory.FullName);
                        }
                        catch(Exception ex)
                        {
                            SIHelper.Instance.LogException(ex);

                            dirpath = string.Empty;
                            return dirpath;
                        }
                    }
                }
                // FullName gives the normalised absolute path that callers combine with file
                // names.
                dirpath = directory.FullName;
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);

                dirpath = string.Empty;
                return dirpath;
            }

            return dirpath;
        }

        /// <summary>
        /// The export folder sits under LOG, not under TEMP. Unlike GetTempDirectoryEx, it returns
        /// the built path even when creating the folder failed.
        /// </summary>
        public static string GetExportDirectory()
        {
            string dirpath = string.Empty;

            try
            {
                dirpath = Path.GetTempPath() + SmartBinderConstants.Constants.DIR_ROOT_NAME + @"\" + SmartBinderConstants.Constants.DIR_LOG_NAME + @"\" + SmartBinderConstants.Constants.DIR_EXPORT_NAME;

                DirectoryInfo directory = new DirectoryInfo(dirpath);
                if (!directory.Exists)
                    Directory.CreateDirectory(directory.FullName);
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }

            return dirpath;
        }

        /// <summary>
        /// The cache folder sits under TEMP beside upload and download. The request and response
        /// .ezd files are created here, and the path is returned even if creating the folder
        /// failed.
        /// </summary>
        public static string GetCacheDirectory()
        {
            string dirpath = string.Empty;

            try
            {
                dirpath = Path.GetTempPath() + SmartBinderConstants.Constants.DIR_ROOT_NAME + @"\" + SmartBinderConstants.Constants.DIR_LOG_NAME + @"\" + SmartBinderConstants.Constants.DIR_TEMP_NAME + @"\" + SmartBinderConstants.Constants.DIR_CACHE_NAME;

                DirectoryInfo directory = new DirectoryInfo(dirpath);
                if (!directory.Exists)
                    Directory.CreateDirectory(directory.FullName);
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }

            return dirpath;
        }

        /// <summary>
        /// Interprets "true" and "false" case-insensitively, and otherwise reads the text as an
        /// integer that must be above zero. Traces: "TRUE" gives true, "1" gives true, "0" and "-3"
        /// give false. "yes" throws a FormatException, which is logged and gives false.
        /// </summary>
        public static bool ToBool(string value)
        {
            bool blnRetVal = false;

            try
            {
                if (string.IsNullOrEmpty(value))
                    return false;

                if (value.Equals("true", StringComparison.OrdinalIgnoreCase))
                    return true;

                if (value.Equals("false", StringComparison.OrdinalIgnoreCase))
                    return false;

                // Reached only for text that is neither "true" nor "false", so any non-numeric
                // word becomes a logged false.
                blnRetVal = (Convert.ToInt32(value) > 0 ? true : false);
            }
            catch(Exception ex)
            {
                SIHelper.Instance.LogException(ex);
                blnRetVal = false;
            }

            return blnRetVal;
        }

        /// <summary>
        /// Encodes the text as UTF-8 and then as Base64; for example "Hi" gives "SGk=". Null input
        /// throws inside GetBytes, which is logged, and an empty string is returned.
        /// </summary>
        public static string String2Base64(string text)
        {
            string result = string.Empty;

            try
            {
                result = Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
            }
            catch(Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }

            return result;
        }

        /// <summary>
        /// The inverse of String2Base64. Invalid Base64 yields an empty string. Bytes that are not
        /// valid UTF-8 become replacement characters rather than an error.
        /// </summary>
        public static string Base64ToString(string base64text)
        {
            string result = string.Empty;

            try
            {
                result = Encoding.UTF8.GetString(Convert.FromBase64String(base64text));
            }
            catch(Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }

            return result;
        }

        /// <summary>
        /// Re-encodes Base64 text: it decodes the bytes with enc_source and re-encodes the
        /// characters with enc_out, with Base64 on both ends. Characters that enc_out cannot
        /// represent are handled by that encoding's fallback. Bad input gives an empty string.
        /// </summary>
        public static string ConvertEncoding(string base64string, System.Text.Encoding enc_source, System.Text.Encoding enc_out)
        {
            string strRetVal = string.Empty;

            try
            {
                string sText = enc_source.GetString(Convert.FromBase64String(base64string));
                strRetVal = Convert.ToBase64String(enc_out.GetBytes(sText));
            }
            catch(Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }

            return strRetVal;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Centres the form on the primary screen. Example: a 1920x1080 screen and an 800x600 form
        /// give (560, 240). Only the width is checked, and a form wider than the screen keeps its
        /// current position.
        /// </summary>
        public static void CenterScreen(System.Windows.Forms.Form form)
        {
            try
            {
                Rectangle screen = Screen.GetBounds(Screen.PrimaryScreen.Bounds);
                if (form.Width <= screen.Width)
                {
                    // The coordinates are relative to the primary screen's origin, so a form is
                    // always placed on the primary monitor.
                    form.Location = new Point((screen.Width - form.Width) / 2, (screen.Height - form.Height) / 2);
                }
            }
            catch(Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Change the Location of the passed form, centering it on its parent or owner.
        /// </summary>
        /// <param name="form">The form to be placed.</param>
        public static void CenterParent(System.Windows.Forms.Form form)
        {
            try
            {
                // ParentForm is set for a form hosted in another container; Owner is the fallback,
                // and with neither set the form is centred on the screen.
                Form parentcontainer = form.ParentForm;
                if (parentcontainer == null)
                    parentcontainer = form.Owner;

                if (parentcontainer == null)
                {
                    CenterScreen(form);
                }
                else
                {
                    //Makes sure that the flyout is placed in its center position.
                    int iH = parentcontainer.Location.X + ((parentcontainer.Size.Width - form.Width) / 2);
                    // Vertical centring uses the same formula as the horizontal one, from the
                    // parent's top edge and height.
                    int iV = parentcontainer.Location.Y + ((parentcontainer.Size.Height - form.Height) / 2);
                    Rectangle screen = Screen.GetBounds(Screen.PrimaryScreen.Bounds);

                    //Makes sure that the flyout doesn't get outside the screen when attaching.
                    //Horizontal Validations.
                    iH = (iH < 0 ? 0 : iH);
                    // The right edge is clamped to the primary screen width. Example: a parent at
                    // X 1800 with width 400 and a 600-wide form gives 1700, which clamps to 1920 -
                    // 600 = 1320. A parent on another monitor is therefore pulled onto the primary
                    // one.
                    iH = (iH > screen.Width - form.Width ? screen.Width - form.Width : iH);
                    //Vertical Validations.
                    iV = (iV < 0 ? 0 : iV);
                    // The same clamp is applied to the bottom edge, against the primary screen
                    // height.
                    iV = (iV > screen.Height - form.Height ? screen.Height - form.Height : iV);

                    form.Location = (new Point(iH, iV));
                }
            }
            catch(Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Brings hwnd to the foreground and returns at once if it already is. When the current
        /// foreground window belongs to another thread, input is briefly attached between that
        /// thread and the target's thread so SetForegroundWindow can take effect.
        /// </summary>
        public static void SetFocus(IntPtr hwnd)
        {
            try
            {
                //from http://support2.microsoft.com/kb/q97925/

                if (hwnd == Tortaza.SmartOffice.Client.SmartOfficeClientLib.Windows.Native.GetForegroundWindow())
                    return;

                // fwndThreadID holds the thread of the current foreground window; fWndThreadID,
                // differing only in the letter case, holds the thread of the target window.
                IntPtr fwndThreadID = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Windows.Native.GetWindowThreadProcessId(Tortaza.SmartOffice.Client.SmartOfficeClientLib.Windows.Native.GetForegroundWindow(), IntPtr.Zero);

                IntPtr fWndThreadID = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Windows.Native.GetWindowThreadProcessId(hwnd, IntPtr.Zero);
                // Input is attached only across threads; within the same thread
                // SetForegroundWindow is called directly.
                if (fwndThreadID != fWndThreadID)
                {
                    // The third argument 1 attaches and 0 detaches, so the attachment is held only
                    // for the single SetForegroundWindow call.
                    Tortaza.SmartOffice.Client.SmartOfficeClientLib.Windows.Native.AttachThreadInput(fwndThreadID, fWndThreadID, 1);
                    Tortaza.SmartOffice.Client.SmartOfficeClientLib.Windows.Native.SetForegroundWindow(hwnd);
                    Tortaza.SmartOffice.Client.SmartOfficeClientLib.Windows.Native.AttachThreadInput(fwndThreadID, fWndThreadID, 0);
                }
                else
                    Tortaza.SmartOffice.Client.SmartOfficeClientLib.Windows.Native.SetForegroundWindow(hwnd);

                // Command 1 is SW_SHOWNORMAL, so a minimised window is restored; the Async variant
                // does not wait for the window's thread.
                Tortaza.SmartOffice.Client.SmartOfficeClientLib.Windows.Native.ShowWindowAsync(hwnd, 1);
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
        }

        /// <summary>
		/// Retrieving Path for a Registry from Progid.
		/// </summary>
		/// <param name="sProgId">The Progid to retrieve the path.</param>
		/// <returns>A string with the path.</returns>
        public static string GetPathFromProgid(string sProgId)
        {
            // Passes through without a try block, so exceptions from the library call reach the
            // caller.
            return Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetPathFromProgid(sProgId);
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Convert a string to a DOUBLE value. 
        /// </summary>
        /// <param name="text">Text to convert.</param>
        /// <returns>DOUBLE representing the text.</returns>
        public static double ToDouble(string text)
        {
            // Always parses with en-US rules, whatever the user's locale. "1,234.5" gives 1234.5,
            // and "1,5" gives 15 because the comma is taken as a group separator. Null gives 0,
            // and invalid text is logged and gives 0.
            double d = 0.0;

            try
            {
                // The false argument ignores user overrides of the culture's settings, so the
                // separators are fixed.
                NumberFormatInfo ni = new CultureInfo("en-US", false).NumberFormat;
                d = Convert.ToDouble(text, ni);
            }
            catch (Exception ugh)
            {
                SIHelper.Instance.LogException(ugh);
            }

            return d;
        }

        /// <summary>
        /// A function to replace the special chars by Entity Ref.
        /// </summary>
        /// <param name="text">Text to replace Special Chars by Entity Ref.</param>
        /// <returns>String representing the text with Entity Ref.</returns>
        public static string ReplaceSpeclCharsByEntityRef(string text)
        {
            // Escapes text for XML content by letting XmlDocument serialise it. Example: "a<b & c"
            // becomes "a&lt;b &amp; c". Quotes are left unescaped because this is element text,
            // not an attribute value.
            string replacedText = string.Empty;

            try
            {
                XmlDocument xDoc = new XmlDocument();
                XmlElement TextNode = xDoc.CreateElement("Text");
                TextNode.InnerText = text;

                // InnerXml returns the escaped markup of the text child rather than the raw text.
                replacedText = TextNode.InnerXml;
            }
            catch (Exception ugh)
            {
                SIHelper.Instance.LogException(ugh);
            }

            return replacedText;
        }

        public static string GetUtilitiesVersion()
        {
            string retVal = string.Empty;
            try
            {
                #region Getting SOO Version

                string fileVersion = string.Empty;
                string instanceProgID = "SmartOffice.SmartBinder.SmartBinderConnect";

                string srvPath = GetPathFromProgid(instanceProgID);
                if (!string.IsNullOrEmpty(srvPath))
                {
                    if (File.Exists(srvPath))
                    {
                        fileVersion = FileVersionInfo.GetVersionInfo(srvPath).FileVersion;
                        // A file without version info gives null here, and the Replace throws into
                        // the silent catch, leaving an empty result.
                        fileVersion = fileVersion.Replace(",", ".");
                        fileVersion = fileVersion.Replace(" ", "");

                        retVal = fileVersion;
                    }
                }
                #endregion
            }
            catch (Exception) {}
            return retVal;
        }

        /// <summary>
        /// Renames a file by dropping the first matching Letter_, Envelope_ or label_ prefix,
        /// matched without regard to case. The ref path is updated to the new name. Example:
        /// "Letter_Report.docx" becomes "Report.docx". A missing file, or a name with no matching
        /// prefix, is left alone.
        /// </summary>
        public static void SaveRemovingPrefix(ref string filepath)
        {
            try
            {
                if (!File.Exists(filepath))
                    return;

                string[] Prefix = new string[] { @"Letter_", @"Envelope_", @"label_" };

                FileInfo NFile = new FileInfo(filepath);
                string tmpName = NFile.Name;
                bool bPrefixMatch = false;
                foreach (string prefix in Prefix)
                {
                    // IndexOf scans the whole name, but only a match at position 0 counts as a
                    // prefix.
                    int matchPos = tmpName.IndexOf(prefix, 0, StringComparison.OrdinalIgnoreCase);
                    if (matchPos == 0)
                    {
                        tmpName = tmpName.Substring(prefix.Length);
                        bPrefixMatch = true;
                        break;
                    }
                }

                // The remaining name must still contain a '.' after its first character, so
                // "Letter_.docx", which would leave ".docx", is not renamed.
                if (bPrefixMatch &&
                    tmpName.IndexOf(".") > 0)
                {
                    string targetFileName = NFile.DirectoryName + @"\" + tmpName;

                    // The copy overwrites any file already named like the target.
                    File.Copy(filepath, targetFileName, true);
                    try
                    {
                        // A failed delete is only logged; the copy exists, so the path still moves
                        // to it and the original stays on disk.
                        NFile.Delete();
                    }
                    catch (Exception ex)
                    {
                        SIHelper.Instance.LogException(ex);
                    }

                    // Callers continue with the new name through the ref argument.
                    filepath = targetFileName;
                }
            }
            catch(Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Parses the text with the current thread's culture. Any failure, null included, returns
        /// DateTime.Now, which the freshness checks above then treat as the server time.
        /// </summary>
        public static DateTime GetDateTimeForCurrentLocale(string sDateTime)
        {
            DateTime dt = DateTime.Now;
            try
            {
                string sLocale = GetLocaleId();
                // The lower-cased name from GetLocaleId is accepted, since culture names are
                // matched without regard to case.
                dt = DateTime.Parse(sDateTime, CultureInfo.CreateSpecificCulture(sLocale), DateTimeStyles.None);
            }
            catch(Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }

            return dt;
        }

        /// <summary>
        /// Builds a mail subject tag from "module,correspondence[,office]". Example: "23,77" gives
        /// "[SO#&lt;office&gt;#23#77]", with the office taken from SIHelper.Instance when not
        /// supplied. Only module 23 produces a tag. Fewer than two parts, or another module, gives
        /// an empty string.
        /// </summary>
        public static string GetSubjectFromContextID(string ContextID)
        {
            string strSubject = string.Empty;

            try
            {
                if (string.IsNullOrEmpty(ContextID))
                    return strSubject;

                // Empty entries are removed, so "23,,77" still counts as two parts.
                string[] arrContext = ContextID.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (arrContext.Length < 2)
                    return strSubject;

                string sSOOfficeId = string.Empty;
                string sModuleid = arrContext[0];
                string sCorrespondenceId = arrContext[1];

                // A third part overrides the session's office id; parts beyond the third are
                // ignored.
                if (arrContext.Length > 2)
                    sSOOfficeId = arrContext[2];

                if (string.IsNullOrEmpty(sSOOfficeId))
                {
                    sSOOfficeId = SIHelper.Instance.SOOfficeId;
                }

                // The module is parsed only to choose the case and the original text is used in
                // the output; "023" matches case 23 and appears as "023". Non-numeric text throws,
                // which is logged and gives an empty string.
                int moduleid = Convert.ToInt32(sModuleid);

                switch (moduleid)
                {
                    case 23: strSubject = string.Format("[SO#{0}#{1}#{2}]", sSOOfficeId, sModuleid, sCorrespondenceId);
                        break;
                }
            }
            catch(Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }

            return strSubject;
        }

		/// <summary>
		/// Picks the COM helper type by the viewer option: the Word plugin when MicrosoftWord is
		/// chosen, and the TX plugin otherwise. Type.GetTypeFromProgID returns null for an
		/// unregistered ProgId, so callers must check for null.
		/// </summary>
		public static Type GetDocumentHelperType()
        {
            Type helperType = null;

            try
            {
                // Any viewer setting other than MicrosoftWord falls to the second ProgId.
                if (SIHelper.Instance.GetDocumentViewerOpted() == SmartBinderConstants.eDocumentViewer.MicrosoftWord)
                    helperType = System.Type.GetTypeFromProgID("SmartOffice.SmartBinderWordPlugin.DocumentHelper");
                else
                    helperType = System.Type.GetTypeFromProgID("SmartOffice.SmartWordTXPlugin.DocumentHelper");
            }
            catch(Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }

            return helperType;
        }

        /// <summary>
        /// Takes a process name without its extension, as Process.GetProcessesByName expects, and
        /// returns true if at least one match is found.
        /// </summary>
        public static bool IsProcessRunning(string ProcessName)
        {
            bool retVal = false;

            try
            {
                Process[] pArr = Process.GetProcessesByName(ProcessName);
                if (pArr != null && pArr.Length > 0)
                    retVal = true;
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }

            return retVal;
        }

        /// <summary>
        /// True when Word's file-block setting for RTF files is above zero for the installed Word
        /// version. A missing value, or a failure, gives false.
        /// </summary>
        public static bool IsFileBlockedInOfficeSecurity()
        {
            bool blnRetVal = false;

            try
            {
                //Office Versions -> 14.0 => Office 2010 || 15.0 => Office 2013 || 16.0 => Office 2016
                string officeRegVersion = string.Format(@"{0}.0", Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetWordVersion());
                // The "<major>.0" version is placed into the registry path template from the
                // constants.
                string officeFileBlockRegPath = string.Format(SmartBinderConstants.Constants.RegPath_Word_Security_FileBlock, officeRegVersion);

                object oRtfSetting = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, officeFileBlockRegPath, Constants.RegKey_RtfFiles);
                // The unboxing cast needs a DWORD; another value type throws, which is logged and
                // leaves false.
                if(oRtfSetting!=null)
                    blnRetVal = ((int)oRtfSetting>0);
            }
            catch(Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
            return blnRetVal;
        }

        /// <summary>
        /// Prunes the master-file cache under GetTempDirectory. Every folder holding an .rtf at any
        /// depth is deleted with all its contents. Then every folder holding a .docx of at most
        /// 1024 bytes is deleted. The two-byte placeholders created with bNew fall under the second
        /// rule.
        /// </summary>
        public static void CleanMasterFiles()
        {
            try
            {
                string tempDir = SmartUtil.GetTempDirectory();
                // Path.Combine keeps the separator handling correct whether or not tempDir ends
                // with one.
                string masterfilepath = System.IO.Path.Combine(tempDir, "MasterFiles");

                DirectoryInfo di = new DirectoryInfo(masterfilepath);
                if (!di.Exists)
                    return;

                //Remove Rtf Master Files
                FileInfo[] fileCollection = di.GetFiles("*.rtf", SearchOption.AllDirectories);
                for (int i = 0; i < fileCollection.Length; i++)
                {
                    // The whole containing folder is removed, not just the file, so any other
                    // cached file in it goes too.
                    fileCollection[i].Directory.Delete(true);                    
                }

                //Remove small Docx
                FileInfo[] fileCollectionDocx = di.GetFiles("*.docx", SearchOption.AllDirectories);
                // The .docx list is taken after the RTF folders are gone, so files removed above
                // are not revisited; 1024 bytes is the size limit for a folder to be dropped.
                for (int i = 0; i < fileCollectionDocx.Length; i++)
                {
                    //Do not delete Signature files
                    if (fileCollectionDocx[i].Length <= 1024)
                        fileCollectionDocx[i].Directory.Delete(true);
                }
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Decides by content using the AsposeLibEx Word helper and logs the detected format name.
        /// Any failure is logged and reported as not RTF.
        /// </summary>
        public static bool IsFormatRTF(string filename)
        {
            string sformat = string.Empty;
            bool retVal = false;

            try
            {
                SIHelper.Instance.LogMessage("Checking letter format");

                Tortaza.SmartOffice.Client.AsposeLibEx.Word objWord = new Tortaza.SmartOffice.Client.AsposeLibEx.Word();
                // sformat receives the detected format name, which is used only for the log line
                // below.
                retVal = objWord.IsFormatRTF(filename, ref sformat);

                SIHelper.Instance.LogMessage("Current format is : " + sformat);
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }

            return retVal;
        }

        /// <summary>
        /// If the file is RTF, saves it as .docx beside the original, deletes the original, points
        /// the ref at the new file and returns true. Otherwise it returns false and leaves the path
        /// unchanged. A failure part-way also returns false.
        /// </summary>
        internal static bool Convert2Docx(ref string filename)
        {
            bool retVal = false;

            try
            {
                if (SmartUtil.IsFormatRTF(filename))
                {
                    SIHelper.Instance.LogMessage("Converting the letter to docx format");

                    // The last four characters are assumed to be the extension: "a.rtf" becomes
                    // "a.docx".
                    string docxfile = filename.Substring(0, filename.Length - 4) + ".docx";

                    FileInfo f1 = new FileInfo(docxfile);
                    if (f1.Exists)
                        f1.Delete();

                    Tortaza.SmartOffice.Client.AsposeLibEx.Word objWord = new Tortaza.SmartOffice.Client.AsposeLibEx.Word();
                    // An existing .docx with that name was deleted above, so the save does not
                    // collide with it.
                    objWord.SaveAs(filename, docxfile);

                    f1 = new FileInfo(filename);
                    // The RTF source is removed only after SaveAs returned, so a failed conversion
                    // leaves it in place.
                    f1.Delete();

                    filename = docxfile;
                    retVal = true;

                    SIHelper.Instance.LogMessage("Converted to docx format");
                }
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }

            return retVal;
        }
        /// <summary>
        /// Reads a file into Base64 for upload and fills the ref arguments. When Zip is set and the
        /// file is not a .docx, a temporary zip is built and sent instead, then deleted. FileSize
        /// always reports the unzipped file's byte count. On any failure both outputs keep their
        /// previous values.
        /// </summary>
        internal static void GetFileData(string FilePath, ref string FileData, ref string FileSize, bool Zip)
        {
            try
            {
                string OriFilePath = FilePath;

                // A .docx is never re-zipped, so after Convert2Docx the converted letter is always
                // sent raw.
                if (Zip && !OriFilePath.EndsWith(".docx", StringComparison.OrdinalIgnoreCase))
                {
                    ZipHelper objZip = new ZipHelper();
                    OriFilePath = objZip.MakeZip(FilePath);
                }

                FileStream oFileStream = new FileStream(OriFilePath, FileMode.Open, FileAccess.Read);
                int ilen = (int)oFileStream.Length;
                byte[] Buffer = new byte[ilen];

                oFileStream.Read(Buffer, 0, ilen);
                oFileStream.Close();

                // The size is read from the original path, not from the zip, so it can differ from
                // the length of the bytes encoded in FileData.
                FileSize = Convert.ToString(File.ReadAllBytes(FilePath).Length);
                FileData = Convert.ToBase64String(Buffer);

                // The same condition as above selects the temporary zip for deletion, so the
                // caller's file itself is never removed.
                if (Zip && !OriFilePath.EndsWith(".docx", StringComparison.OrdinalIgnoreCase))
                {
                    FileInfo fi = new FileInfo(OriFilePath);
                    fi.Delete();
                }
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
        }

        #endregion
    }
}
