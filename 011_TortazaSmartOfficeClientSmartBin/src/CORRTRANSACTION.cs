/*
 * Builds in-memory snapshots of a correspondence transaction from the attributes of a SmartObject.
 * CORRTRANSACTION_PRIMARY reads the contact, letter and header/footer fields. CORRTRANSACTION
 * copies an existing primary snapshot through the base copy constructor, then reads its further
 * fields from a SmartObject. Last, it calls DownloadLetterDoc, which finds the letter file locally
 * or on the server and keeps its bytes as Base64 in LetterDoc. From outside, only IsPreviewed,
 * PreviewedFilePath, IsModified and IsProcessed can change after construction. Every constructor
 * catches and logs exceptions, so a failed read gives a partly filled object rather than an error.
 */
using System;

namespace Tortaza.SmartOffice.Client.SmartBinderPro
{
  /// <summary>
  /// Holds the fields common to every transaction, either read from a SmartObject or copied from
  /// another instance.
  /// </summary>
  public class CORRTRANSACTION_PRIMARY
  {
    #region primary member variables
    /// <summary>
    /// Numeric transaction ID, also returned by Value.
    /// </summary>
    private long _CorrTransactionID;
    private int _SortSequence;
    /// <summary>
    /// Taken from the SmartObject's Id, not from an attribute.
    /// </summary>
    private string _CorrTransactionIDTxt = String.Empty;

    private string _ContactFullName = String.Empty;
    private int _ContactMethod;
    /// <summary>
    /// ContactCodes and ContactVals are kept already decoded from the Base64 text stored in their
    /// attributes.
    /// </summary>
    private string _ContactCodes = String.Empty;
    private string _ContactVals = String.Empty;

    /// <summary>
    /// Text letter ID that DownloadLetterDoc uses both to look for the local master file and to ask
    /// the server for the letter.
    /// </summary>
    private string _LetterIDTxt = String.Empty;
    private int _LetterType;
    private string _LetterTitle = String.Empty;
    private string _LetterUserCodes = String.Empty;
    private string _LetterUserValues = String.Empty;
    /// <summary>
    /// Header and footer each use an office/ID pair, which the matching IDTxt property joins into
    /// one key.
    /// </summary>
    private long _CNTLetterHeaderOfficeID;
    private long _CNTLetterHeaderID;
    private long _CNTLetterFooterOfficeID;
    private long _CNTLetterFooterID;
    private bool _CNTLetterHPF;
    private bool _CNTLetterFFP;

    /// <summary>
    /// The four workflow fields below are never read from a SmartObject: they start as false or
    /// empty, and only the copy constructor or the setters change them.
    /// </summary>
    private bool _IsPreviewed;
    private string _PreviewedFilePath = string.Empty;
    private bool _IsModified;
    private bool _IsProcessed;
    #endregion

    #region primary properties
    public long CorrTransactionID { get { return _CorrTransactionID; } }
    public int SortSequence { get { return _SortSequence; } }
    public string CorrTransactionIDTxt { get { return _CorrTransactionIDTxt; } }

    public string ContactFullName { get { return _ContactFullName; } }
    public int ContactMethod { get { return _ContactMethod; } }
    public string ContactCodes { get { return _ContactCodes; } }
    public string ContactVals { get { return _ContactVals; } }

    public string LetterIDTxt { get { return _LetterIDTxt; } }
    public int LetterType { get { return _LetterType; } }
    public string LetterTitle { get { return _LetterTitle; } }
    public string LetterUserCodes { get { return _LetterUserCodes; } }
    public string LetterUserValues { get { return _LetterUserValues; } }

    public long CNTLetterHeaderOfficeID { get { return _CNTLetterHeaderOfficeID; } }
    public long CNTLetterHeaderID { get { return _CNTLetterHeaderID; } }
    /// <summary>
    /// Builds the key only when both parts are positive: office 3 with ID 17 gives "Letter.3.17",
    /// and a zero in either part gives an empty string.
    /// </summary>
    public string CNTLetterHeaderIDTxt { get { return (_CNTLetterHeaderOfficeID > 0 && _CNTLetterHeaderID > 0) ? "Letter." + _CNTLetterHeaderOfficeID + "." + _CNTLetterHeaderID : string.Empty; } }
    public long CNTLetterFooterOfficeID { get { return _CNTLetterFooterOfficeID; } }
    public long CNTLetterFooterID { get { return _CNTLetterFooterID; } }
    /// <summary>
    /// Same rule as the header key, applied to the footer office/ID pair.
    /// </summary>
    public string CNTLetterFooterIDTxt { get { return (_CNTLetterFooterOfficeID > 0 && _CNTLetterFooterID > 0) ? "Letter." + _CNTLetterFooterOfficeID + "." + _CNTLetterFooterID : string.Empty; } }
    public bool CNTLetterHPF { get { return _CNTLetterHPF; } }
    public bool CNTLetterFFP { get { return _CNTLetterFFP; } }

    public bool IsPreviewed { get { return _IsPreviewed; } set { _IsPreviewed = value; } }
    public string PreviewedFilePath { get { return _PreviewedFilePath; } set { _PreviewedFilePath = value; } }
    public bool IsModified { get { return _IsModified; } set { _IsModified = value; } }
    public bool IsProcessed { get { return _IsProcessed; } set { _IsProcessed = value; } }
    /// <summary>
    /// Value and Text return the same data as CorrTransactionID and ContactFullName, and ToString
    /// also gives the contact name, so showing the object as text shows the contact.
    /// </summary>
    public long Value { get { return _CorrTransactionID; } }
    public string Text { get { return _ContactFullName; } }
    public override string ToString() { return _ContactFullName; }
    #endregion

    #region constructor

    /// <summary>
    /// Copies every field, including the workflow flags, from another instance. A null obj throws
    /// at the first read, and that is only logged, so the new object keeps its defaults.
    /// </summary>
    public CORRTRANSACTION_PRIMARY(CORRTRANSACTION_PRIMARY obj)
    {
      try
      {
        _CorrTransactionID = obj.CorrTransactionID;
        _SortSequence = obj.SortSequence;
        _CorrTransactionIDTxt = obj.CorrTransactionIDTxt;

        _ContactFullName = obj.ContactFullName;
        _ContactMethod = obj.ContactMethod;
        _ContactCodes = obj.ContactCodes;
        _ContactVals = obj.ContactVals;

        _LetterIDTxt = obj._LetterIDTxt;
        _LetterType = obj.LetterType;
        _LetterTitle = obj.LetterTitle;
        _LetterUserCodes = obj.LetterUserCodes;
        _LetterUserValues = obj.LetterUserValues;
        _CNTLetterHeaderOfficeID = obj.CNTLetterHeaderOfficeID;
        _CNTLetterHeaderID = obj.CNTLetterHeaderID;
        _CNTLetterFooterOfficeID = obj.CNTLetterFooterOfficeID;
        _CNTLetterFooterID = obj.CNTLetterFooterID;
        _CNTLetterHPF = obj.CNTLetterHPF;
        _CNTLetterFFP = obj.CNTLetterFFP;

        _IsPreviewed = obj.IsPreviewed;
        _PreviewedFilePath = obj.PreviewedFilePath;
        _IsModified = obj.IsModified;
        _IsProcessed = obj.IsProcessed;
      }
      catch (Exception ex)
      {
        Util.LogException(ex);
      }
    }

    /// <summary>
    /// Reads every field except the workflow flags from the SmartObject's attributes, converting
    /// text with TortazaExtensions. A null object leaves zeros and empty strings. If a read fails
    /// midway, fields set before it keep their values and later ones stay at their defaults.
    /// </summary>
    public CORRTRANSACTION_PRIMARY(Tortaza.SmartOffice.Client.SmartOfficeClientLib.Collections.Generic.SmartObject objCorrTrans)
    {
      try
      {
        if (objCorrTrans != null)
        {
          _CorrTransactionID = TortazaExtensions.ToLong(objCorrTrans.GetAttrValue(Constants.CorrTransaction.COL_CORRTRANSACTIONID));
          _SortSequence = TortazaExtensions.ToInt(objCorrTrans.GetAttrValue(Constants.CorrTransaction.COL_SORTSEQUENCE));
          _CorrTransactionIDTxt = objCorrTrans.Id;

          _ContactFullName = objCorrTrans.GetAttrValue(Constants.CorrTransaction.COL_CONTACTFULLNAME);
          _ContactMethod = TortazaExtensions.ToInt(objCorrTrans.GetAttrValue(Constants.CorrTransaction.COL_CONTACTMETHOD));
          // The four code/value attributes are stored as Base64 and decoded here. The plain text
          // attributes are kept as returned.
          _ContactCodes = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Converter.Base64ToString(objCorrTrans.GetAttrValue(Constants.CorrTransaction.COL_CONTACTCODES));
          _ContactVals = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Converter.Base64ToString(objCorrTrans.GetAttrValue(Constants.CorrTransaction.COL_CONTACTVALS));

          _LetterIDTxt = objCorrTrans.GetAttrValue(Constants.CorrTransaction.COL_LETTERID);
          _LetterType = TortazaExtensions.ToInt(objCorrTrans.GetAttrValue(Constants.CorrTransaction.COL_LETTERTYPE));
          _LetterTitle = objCorrTrans.GetAttrValue(Constants.CorrTransaction.COL_LETTERTITLE);
          _LetterUserCodes = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Converter.Base64ToString(objCorrTrans.GetAttrValue(Constants.CorrTransaction.COL_LETTERUSERCODES));
          _LetterUserValues = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Converter.Base64ToString(objCorrTrans.GetAttrValue(Constants.CorrTransaction.COL_LETTERUSERVALUES));
          _CNTLetterHeaderOfficeID = TortazaExtensions.ToLong(objCorrTrans.GetAttrValue(Constants.CorrTransaction.COL_CNTLETTERHEADEROFFICEID));
          _CNTLetterHeaderID = TortazaExtensions.ToLong(objCorrTrans.GetAttrValue(Constants.CorrTransaction.COL_CNTLETTERHEADERID));
          _CNTLetterFooterOfficeID = TortazaExtensions.ToLong(objCorrTrans.GetAttrValue(Constants.CorrTransaction.COL_CNTLETTERFOOTEROFFICEID));
          _CNTLetterFooterID = TortazaExtensions.ToLong(objCorrTrans.GetAttrValue(Constants.CorrTransaction.COL_CNTLETTERFOOTERID));
          _CNTLetterHPF = TortazaExtensions.ToBool(objCorrTrans.GetAttrValue(Constants.CorrTransaction.COL_CNTLETTERHPF));
          _CNTLetterFFP = TortazaExtensions.ToBool(objCorrTrans.GetAttrValue(Constants.CorrTransaction.COL_CNTLETTERFFP));
        }
      }
      catch (Exception ex)
      {
        Util.LogException(ex);
      }
    }

    #endregion

  }

  /// <summary>
  /// Adds the contact-routing, letter-format and e-mail fields, plus the letter document itself as
  /// Base64.
  /// </summary>
  public class CORRTRANSACTION : CORRTRANSACTION_PRIMARY
  {
    /// <summary>
    /// Stored upper-cased by the constructor.
    /// </summary>
    private string _TransactionID = String.Empty;
    private long _ContactOfficeID;
    private string _ContactIDTxt = String.Empty;
    /// <summary>
    /// Not read from its own attribute but derived from _ContactIDTxt, using the segment that
    /// GetSubStrByIndex returns for separator "." and index -1.
    /// </summary>
    private long _ContactID;
    private int _ContactEditor;
    private long _ContactRefOfficeID;
    private long _ContactRefID;
    private int _ContactRefTableID;
    private string _ContactDestination = String.Empty;
    private string _CNTLetterOptOut = String.Empty;
    private int _CNTLetterFormat;
    private int _CNTLetterType;
    private string _CNTLetterDoc = String.Empty;
    private bool _LetterNoCode;
    private string _LetterKeyWord = String.Empty;
    /// <summary>
    /// _LetterFormat, _LetterCompressed and _LetterDoc are read from attributes first, then
    /// replaced by DownloadLetterDoc when it finds a letter file.
    /// </summary>
    private int _LetterFormat;
    private bool _LetterCompressed;
    private bool _LetterPrintUsingWord;
    private string _LetterDoc = String.Empty;
    private int _Status;

    public string TransactionID { get { return _TransactionID; } }
    public long ContactOfficeID { get { return _ContactOfficeID; } }
    public long ContactID { get { return _ContactID; } }
    public string ContactIDTxt { get { return _ContactIDTxt; } }
    public int ContactEditor { get { return _ContactEditor; } }
    public long ContactRefOfficeID { get { return _ContactRefOfficeID; } }
    public long ContactRefID { get { return _ContactRefID; } }
    public int ContactRefTableID { get { return _ContactRefTableID; } }
    public string ContactDestination { get { return _ContactDestination; } }
    public string CNTLetterOptOut { get { return _CNTLetterOptOut; } }
    public int CNTLetterFormat { get { return _CNTLetterFormat; } }
    public int CNTLetterType { get { return _CNTLetterType; } }
    public string CNTLetterDoc { get { return _CNTLetterDoc; } }
    public bool LetterNoCode { get { return _LetterNoCode; } }
    public string LetterKeyWord { get { return _LetterKeyWord; } }
    public int LetterFormat { get { return _LetterFormat; } }
    public bool LetterCompressed { get { return _LetterCompressed; } }
    public bool LetterPrintUsingWord { get { return _LetterPrintUsingWord; } }
    public string LetterDoc { get { return _LetterDoc; } }
    string _EmailCCList = String.Empty;
    public string EmailCCList { get { return _EmailCCList; } }
    string _EmailBCCList = String.Empty;
    public string EmailBCCList { get { return _EmailBCCList; } }




    /// <summary>
    /// objBase supplies the primary fields through the base copy constructor, which runs before
    /// this body. objCorrTrans supplies the rest, and the two need not be the same object. A null
    /// objCorrTrans leaves the extra fields empty and skips the letter download.
    /// </summary>
    public CORRTRANSACTION(CORRTRANSACTION_PRIMARY objBase, Tortaza.SmartOffice.Client.SmartOfficeClientLib.Collections.Generic.SmartObject objCorrTrans)
      : base(objBase)
    {
      try
      {
        if (objCorrTrans != null)
        {
          _TransactionID = objCorrTrans.GetAttrValue(Constants.CorrTransaction.COL_TRANSACTIONID).ToUpper();
          _ContactOfficeID = TortazaExtensions.ToLong(objCorrTrans.GetAttrValue(Constants.CorrTransaction.COL_CONTACTOFFICEID));
          _ContactIDTxt = objCorrTrans.GetAttrValue(Constants.CorrTransaction.COL_CONTACTID);
          _ContactID = TortazaExtensions.ToLong(SmartOfficeClientLib.Util.GetSubStrByIndex(_ContactIDTxt, ".", -1));
          _ContactEditor = TortazaExtensions.ToInt(objCorrTrans.GetAttrValue(Constants.CorrTransaction.COL_CONTACTEDITOR));
          _ContactRefOfficeID = TortazaExtensions.ToLong(objCorrTrans.GetAttrValue(Constants.CorrTransaction.COL_CONTACTREFOFFICEID));
          _ContactRefID = TortazaExtensions.ToLong(objCorrTrans.GetAttrValue(Constants.CorrTransaction.COL_CONTACTREFID));
          _ContactRefTableID = TortazaExtensions.ToInt(objCorrTrans.GetAttrValue(Constants.CorrTransaction.COL_CONTACTREFTABLEID));
          _ContactDestination = objCorrTrans.GetAttrValue(Constants.CorrTransaction.COL_CONTACTDESTINATION);
          _CNTLetterOptOut = objCorrTrans.GetAttrValue(Constants.CorrTransaction.COL_CNTLETTEROPTOUT);
          _CNTLetterFormat = TortazaExtensions.ToInt(objCorrTrans.GetAttrValue(Constants.CorrTransaction.COL_CNTLETTERFORMAT));
          _CNTLetterType = TortazaExtensions.ToInt(objCorrTrans.GetAttrValue(Constants.CorrTransaction.COL_CNTLETTERTYPE));
          _CNTLetterDoc = objCorrTrans.GetAttrValue(Constants.CorrTransaction.COL_CNTLETTERDOC);

          _LetterNoCode = TortazaExtensions.ToBool(objCorrTrans.GetAttrValue(Constants.CorrTransaction.COL_LETTERNOCODE));
          _LetterKeyWord = objCorrTrans.GetAttrValue(Constants.CorrTransaction.COL_LETTERKEYWORD);
          _LetterFormat = TortazaExtensions.ToInt(objCorrTrans.GetAttrValue(Constants.CorrTransaction.COL_LETTERFORMAT));
          _LetterCompressed = TortazaExtensions.ToBool(objCorrTrans.GetAttrValue(Constants.CorrTransaction.COL_LETTERCOMPRESSED));
          _LetterPrintUsingWord = TortazaExtensions.ToBool(objCorrTrans.GetAttrValue(Constants.CorrTransaction.COL_LETTERPRINTUSINGWORD));

          _Status = TortazaExtensions.ToInt(objCorrTrans.GetAttrValue(Constants.CorrTransaction.COL_STATUS));

          _EmailCCList = objCorrTrans.GetAttrValue(Constants.CorrTransaction.COL_EMAILCCLIST);
          _EmailBCCList = objCorrTrans.GetAttrValue(Constants.CorrTransaction.COL_EMAILBCCLIST);
          // Must stay last: the download reads LetterIDTxt, LetterTitle and LetterType from the
          // base, plus _LetterFormat and _LetterCompressed set just above.
          DownloadLetterDoc();

        }
      }
      catch (Exception ex)
      {
        Util.LogException(ex);
      }
    }

    #region private functions
    /// <summary>
    /// Looks for the master letter file locally first. If none exists, it fetches the letter from
    /// the server, writes it to a temporary file and saves that file as the master file. Whichever
    /// file it finds, it reads all of it into _LetterDoc as Base64. If neither path gives a file,
    /// strLetterFile stays empty and LetterDoc keeps its previous value.
    /// </summary>
    private void DownloadLetterDoc()
    {
      try
      {
        string strLetterFile = String.Empty;

        //Since this is just a wrapper on top of the Corr, we do not have the Letter object created. So we don't have the Local Master path - 
        //so we would just check if the file exists or not.
        if (SmartUtil.IsLocalFileAvailable(LetterIDTxt, EnumInfo.eDirectoryType.MASTER_LETTER, true))
        {
          strLetterFile = SmartUtil.GetMasterFile(LetterIDTxt, EnumInfo.eDirectoryType.MASTER_LETTER, false);
        }
        else
        {
          DataHelper objDataHelper = new DataHelper();

          //Download from server
          SmartOfficeClientLib.Collections.Generic.SmartObject objLetterDoc = objDataHelper.GetLetterDoc(LetterIDTxt);
          // A missing server record or empty data leaves strLetterFile empty, so the read step
          // below is skipped.
          if (objLetterDoc != null)
          {
            string strData = objLetterDoc.GetAttrValue(Constants.LetterSearch.COL_DATA);
            // The data attribute is Base64 text. It is decoded and handed to GetFileFromBytes with
            // the title, compression flag, type and format, which returns the path of the
            // temporary file.
            if (!String.IsNullOrEmpty(strData))
            {
              //Write file
              string strTempFile = SmartUtil.GetFileFromBytes(Util.Base64ToString(strData), LetterTitle, LetterCompressed, (EnumInfo.eLetterType)LetterType, (EnumInfo.eLetterFormat)LetterFormat);

              // Only goes on if the temporary file was actually written, so the master path is
              // created only when there is content to save.
              if (System.IO.File.Exists(strTempFile) == true)
              {
                strLetterFile = SmartUtil.GetMasterFile(LetterIDTxt, EnumInfo.eDirectoryType.MASTER_LETTER, true);

                AsposeLibEx.Word objWord = new AsposeLibEx.Word();

                // Format value 1 is taken as DOC and saved unchanged. Any other value is converted
                // to DOC when saved, and the converted master file is then passed with the letter
                // ID to UploadLetterDocx.
                if (_LetterFormat != 1)
                {
                  //DOCX - convert it to DOC
                  objWord.SetSaveFormat = AsposeLibEx.Word.eSaveFormat.DOC;  //.DOC
                  objWord.SaveAs(strTempFile, strLetterFile);

                  Util.LogMessage("Updating Letter in docx format");
                  objDataHelper.UploadLetterDocx(LetterIDTxt, strLetterFile);
                }
                else
                {
                  //DOC - no need to convert
                  objWord.SaveAs(strTempFile, strLetterFile);
                }
              }
            }
          }
        }

        // Serves both branches: with an empty path, File.Exists returns false, so nothing is
        // loaded.
        if (System.IO.File.Exists(strLetterFile))
        {
          System.IO.FileStream objFS = new System.IO.FileStream(strLetterFile, System.IO.FileMode.Open, System.IO.FileAccess.Read);

          // Sizes a buffer to the file length and reads the file into it with one call.
          int intLength = (int)objFS.Length;
          byte[] fileData = new byte[intLength];
          objFS.Read(fileData, 0, intLength);

          // The stream is closed before encoding, so the file is released once its bytes are in
          // memory.
          objFS.Close();
          // Convert the letter file into string type using Base64 encoding
          _LetterDoc = Convert.ToBase64String(fileData);
          //doc stream is directly in stream..so format was needed
          _LetterFormat = 1;
          // Together with the format set to 1 above, this makes LetterFormat and LetterCompressed
          // describe the uncompressed DOC bytes now in LetterDoc, not the values read from the
          // server attributes.
          _LetterCompressed = false;
        }

      }
      catch (Exception ex)
      {
        // Failures are logged here and not rethrown, so the constructor still completes. In that
        // case LetterDoc may be empty.
        Util.LogException(ex);
      }
    }
    #endregion
  }
}
