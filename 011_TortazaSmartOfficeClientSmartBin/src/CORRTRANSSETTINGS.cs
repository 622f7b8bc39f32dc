/*
 * Holds one binder settings record as read-only values copied from a SmartObject. The constructor
 * reads each attribute by its column constant and converts it to the field's type; with no object
 * passed, string fields stay empty and other fields keep their defaults. After construction,
 * values change only through ValidateAttachments. It can replace the four attachment paths with
 * paths fetched through DataHelper, using the comma-separated keys in BinaryDataKey or
 * ImageDataKey. Callers that need usable attachment paths should call ValidateAttachments before
 * reading EmailAttachment1 to EmailAttachment4.
 */
using System;
using System.IO;
using System.Linq;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Collections.Generic;
using Constants = Tortaza.SmartOffice.Client.SmartBinderPro.Constants;

namespace Tortaza.SmartOffice.Client.SmartBinderPro
{
    ///<summary>
    /// CORRTRANSSETTINGS or Binder Settings represents all detail parameter details set
    /// through Binder Setting UI, the structure is used to pass CorrTransSettings record to
    /// binder generation process
    ///</summary>
    public class CORRTRANSSETTINGS
    {
        #region"Fields"
        private long _SettingsID;
        /// <summary>
        /// Identifier of the source SmartObject as text, taken from its Id rather than from an
        /// attribute.
        /// </summary>
        private string _SettingsIDTxt = string.Empty;
        private bool _EmailAsHTML;
        private string _EmailFrom = string.Empty;
        private string _EmailCCList = string.Empty;
        private string _EmailBCCList = string.Empty;
        private bool _EmailSecure;
        private string _EmailSubject = string.Empty;
        private bool _EmailSignature;
        private bool _EmailPDF;
        private int _EmailOption;
        /// <summary>
        /// Comma-separated key list; when it is non-empty, ValidateAttachments uses it in
        /// preference to _ImageDataKey.
        /// </summary>
        private string _BinaryDataKey = string.Empty;
        private string _ImageDataKey = string.Empty;
        /// <summary>
        /// The four attachment paths are the only fields that ValidateAttachments can overwrite
        /// after construction.
        /// </summary>
        private string _EmailAttachment1 = string.Empty;
        private string _EmailAttachment2 = string.Empty;
        private string _EmailAttachment3 = string.Empty;
        private string _EmailAttachment4 = string.Empty;
        private string _SMTPServer = string.Empty;
        private int _SMTPPort;
        private string _SMTPUserName = string.Empty;
        private string _SMTPPassword = string.Empty;
        private bool _SMTPUseSSL;
        private bool _SMTPTLS;
        private bool _DocReadOnly;
        private int _Status;
        private int _Module;
        private int _Method;
        /// <summary>
        /// Filled by DateTime.Parse in the constructor, so it stays DateTime.MinValue only when no
        /// SmartObject was given.
        /// </summary>
        private DateTime _CreatedOn;
        private string _SelectedPrinter = string.Empty;
        #endregion "Fields"

        #region"Properties"

        public long SettingsID { get { return _SettingsID; } }

        public string SettingsIDTxt { get { return _SettingsIDTxt; } }

        public bool EmailAsHTML { get { return _EmailAsHTML; } }

        public string EmailFrom { get { return _EmailFrom; } }

        public string EmailCCList { get { return _EmailCCList; } }

        public string EmailBCCList { get { return _EmailBCCList; } }

        public bool EmailSecure { get { return _EmailSecure; } }

        public string EmailSubject { get { return _EmailSubject; } }

        public bool EmailSignature { get { return _EmailSignature; } }

        public bool EmailPDF { get { return _EmailPDF; } }

        public int EmailOption { get { return _EmailOption; } }

        public string BinaryDataKey { get { return _BinaryDataKey; } }

        public string ImageDataKey { get { return _ImageDataKey; } }

        public string EmailAttachment1 { get { return _EmailAttachment1; } }

        public string EmailAttachment2 { get { return _EmailAttachment2; } }

        public string EmailAttachment3 { get { return _EmailAttachment3; } }

        public string EmailAttachment4 { get { return _EmailAttachment4; } }

        public string SMTPServer { get { return _SMTPServer; } }

        public int SMTPPort { get { return _SMTPPort; } }

        public string SMTPUserName { get { return _SMTPUserName; } }

        public string SMTPPassword { get { return _SMTPPassword; } }

        public bool SMTPUseSSL { get { return _SMTPUseSSL; } }

        /// <summary>
        /// Exposes the TLS flag read from the COL_SMTPTLS attribute.
        /// </summary>
        public bool SMTPLS { get { return _SMTPTLS; } }

        public bool DocReadOnly { get { return _DocReadOnly; } }

        public int Status { get { return _Status; } }

        public DateTime CreatedOn { get { return _CreatedOn; } }

        public int Module { get { return _Module; } }

        public int Method { get { return _Method; } }

        public string SelectedPrinter { get { return _SelectedPrinter; } }
        #endregion "Properties"

        #region"Constructors"

        /// <summary>
        /// Builds the record from a settings SmartObject. Null input is not an error; it yields an
        /// object with empty strings, zeros and false flags.
        /// </summary>
        public CORRTRANSSETTINGS(SmartObject objCorrTransSettings)
        {
            try
            {
                if (objCorrTransSettings != null)
                {
                    // GetAttrValue returns text, as the direct string assignments below show, so
                    // numeric and flag attributes go through the ToLong, ToBool and ToInt
                    // extensions.
                    _SettingsID = (objCorrTransSettings.GetAttrValue(Constants.CorrTransSettings.COL_SETTINGSID)).ToLong();
                    _SettingsIDTxt = objCorrTransSettings.Id;
                    _EmailAsHTML = (objCorrTransSettings.GetAttrValue(Constants.CorrTransSettings.COL_EMAILASHTML)).ToBool();
                    _EmailFrom = objCorrTransSettings.GetAttrValue(Constants.CorrTransSettings.COL_EMAILFROM);
                    _EmailCCList = objCorrTransSettings.GetAttrValue(Constants.CorrTransSettings.COL_EMAILCCLIST);
                    _EmailBCCList = objCorrTransSettings.GetAttrValue(Constants.CorrTransSettings.COL_EMAILBCCLIST);
                    _EmailSecure = (objCorrTransSettings.GetAttrValue(Constants.CorrTransSettings.COL_EMAILSECURE)).ToBool();
                    // The subject is stored Base64-encoded and decoded here, unlike the other text
                    // attributes, which are copied as read.
                    _EmailSubject = objCorrTransSettings.GetAttrValue(Constants.CorrTransSettings.COL_EMAILSUBJECT).Base64ToString();
                    _EmailSignature = (objCorrTransSettings.GetAttrValue(Constants.CorrTransSettings.COL_EMAILSIGNATURE)).ToBool();
                    _EmailPDF = (objCorrTransSettings.GetAttrValue(Constants.CorrTransSettings.COL_EMAILASPDF)).ToBool();
                    _EmailOption = (objCorrTransSettings.GetAttrValue(Constants.CorrTransSettings.COL_EMAILOPTION)).ToInt();
                    _BinaryDataKey = objCorrTransSettings.GetAttrValue(Constants.CorrTransSettings.COL_BINARYDATAKEY);
                    _ImageDataKey = objCorrTransSettings.GetAttrValue(Constants.CorrTransSettings.COL_IMAGEDATAKEY);
                    _EmailAttachment1 = objCorrTransSettings.GetAttrValue(Constants.CorrTransSettings.COL_EMAILATTACHMENT1);
                    _EmailAttachment2 = objCorrTransSettings.GetAttrValue(Constants.CorrTransSettings.COL_EMAILATTACHMENT2);
                    _EmailAttachment3 = objCorrTransSettings.GetAttrValue(Constants.CorrTransSettings.COL_EMAILATTACHMENT3);
                    _EmailAttachment4 = objCorrTransSettings.GetAttrValue(Constants.CorrTransSettings.COL_EMAILATTACHMENT4);
                    _SMTPServer = objCorrTransSettings.GetAttrValue(Constants.CorrTransSettings.COL_SMTPSERVER);
                    _SMTPPort = (objCorrTransSettings.GetAttrValue(Constants.CorrTransSettings.COL_SMTPPORT)).ToInt();
                    _SMTPUserName = objCorrTransSettings.GetAttrValue(Constants.CorrTransSettings.COL_SMTPUSERNAME);
                    _SMTPPassword = objCorrTransSettings.GetAttrValue(Constants.CorrTransSettings.COL_SMTPPASSWORD);
                    _SMTPUseSSL = (objCorrTransSettings.GetAttrValue(Constants.CorrTransSettings.COL_SMTPUSESSL)).ToBool();
                    // The TLS attribute is converted to an int first and then to bool, whereas the
                    // other flags convert straight to bool.
                    _SMTPTLS = ((objCorrTransSettings.GetAttrValue(Constants.CorrTransSettings.COL_SMTPTLS)).ToInt()).ToBool();
                    _DocReadOnly = (objCorrTransSettings.GetAttrValue(Constants.CorrTransSettings.COL_DOCREADONLY)).ToBool();
                    _Status = (objCorrTransSettings.GetAttrValue(Constants.CorrTransSettings.COL_STATUS)).ToInt();
                    // DateTime.Parse throws on a value it cannot read, which makes the whole
                    // constructor fail through the catch below.
                    _CreatedOn = DateTime.Parse(objCorrTransSettings.GetAttrValue(Constants.CorrTransSettings.COL_CREATEDON));
                    _Module = (objCorrTransSettings.GetAttrValue(Constants.CorrTransSettings.COL_MODULE)).ToInt();
                    _Method = (objCorrTransSettings.GetAttrValue(Constants.CorrTransSettings.COL_METHOD)).ToInt();
                    _SelectedPrinter = objCorrTransSettings.GetAttrValue(Constants.CorrTransSettings.COL_SELECTEDPRINTER);
                }
            }
            catch (Exception e)
            {
                // The exception is logged and rethrown, so the caller gets no partly filled
                // object.
                Util.LogException(e);
                throw (e);
            }
        }
        #endregion "Constructors"

        #region"Public Methods"

        /// <summary>
        /// Replaces attachment paths that do not exist on disk with paths fetched through
        /// DataHelper. Attachments are checked in order from 1 to 4, and each missing one uses the
        /// next key from the chosen key list. Empty attachments and files already on disk use no
        /// key.
        /// </summary>
        public void ValidateAttachments()
        {
            try
            {
                // With neither key list set there is nothing to look up, so the attachments are
                // left exactly as read.
                if (string.IsNullOrEmpty(_BinaryDataKey) && string.IsNullOrEmpty(_ImageDataKey))
                {
                    return;
                }
                DataHelper dh = new DataHelper();
                // Position in binarDataKeys of the next key to use; it advances only when an
                // attachment is looked up.
                int incrementIndex = 0;
                string[] binarDataKeys = null;
                bool useBinaryData = false;
                // Binary keys win when both lists are present; the image list is used only when
                // BinaryDataKey is empty.
                if (!string.IsNullOrEmpty(_BinaryDataKey))
                {
                    useBinaryData = true;
                    binarDataKeys = _BinaryDataKey.Split(',');
                    // Each key gets a type prefix; for example, BinaryDataKey "A_1,B_2" becomes
                    // BinaryData.A_1 and BinaryData.B_2 here.
                    binarDataKeys = binarDataKeys.Select(x => "BinaryData." + x).ToArray();
                }
                else
                {
                    useBinaryData = false;
                    binarDataKeys = _ImageDataKey.Split(',');
                    binarDataKeys = binarDataKeys.Select(x => "Image." + x).ToArray();
                }
                if (binarDataKeys != null)
                {
                    // Underscores become dots across the whole key, so BinaryData.A_1 turns into
                    // BinaryData.A.1 before it is passed to DataHelper.
                    binarDataKeys = binarDataKeys.Select(x => x.Replace("_", ".")).ToArray();
                }

                if (!string.IsNullOrEmpty(_EmailAttachment1))
                {
                    // A path that exists is kept; only a missing file triggers a lookup by key.
                    if (!File.Exists(_EmailAttachment1))
                    {
                        if (useBinaryData)
                        {
                            _EmailAttachment1 = dh.GetAttachmentByBinaryID(binarDataKeys[incrementIndex]);
                        }
                        else
                        {
                            _EmailAttachment1 = dh.GetAttachmentByImageID(binarDataKeys[incrementIndex]);
                        }
                        incrementIndex++;
                    }
                }

                // The index moves only on a lookup, so keys pair with missing attachments rather
                // than with attachment slots. If attachment 1 exists and attachment 2 is missing,
                // attachment 2 gets the first key.
                if (!string.IsNullOrEmpty(_EmailAttachment2))
                {
                    if (!File.Exists(_EmailAttachment2))
                    {
                        if (useBinaryData)
                        {
                            _EmailAttachment2 = dh.GetAttachmentByBinaryID(binarDataKeys[incrementIndex]);
                        }
                        else
                        {
                            _EmailAttachment2 = dh.GetAttachmentByImageID(binarDataKeys[incrementIndex]);
                        }
                        incrementIndex++;
                    }
                }

                if (!string.IsNullOrEmpty(_EmailAttachment3))
                {
                    if (!File.Exists(_EmailAttachment3))
                    {
                        if (useBinaryData)
                        {
                            _EmailAttachment3 = dh.GetAttachmentByBinaryID(binarDataKeys[incrementIndex]);
                        }
                        else
                        {
                            _EmailAttachment3 = dh.GetAttachmentByImageID(binarDataKeys[incrementIndex]);
                        }
                        incrementIndex++;
                    }
                }

                if (!string.IsNullOrEmpty(_EmailAttachment4))
                {
                    if (!File.Exists(_EmailAttachment4))
                    {
                        if (useBinaryData)
                        {
                            _EmailAttachment4 = dh.GetAttachmentByBinaryID(binarDataKeys[incrementIndex]);
                        }
                        else
                        {
                            _EmailAttachment4 = dh.GetAttachmentByImageID(binarDataKeys[incrementIndex]);
                        }
                        incrementIndex++;
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are logged and not rethrown. Attachments replaced before the failure keep
                // their new paths, and later ones keep their old values.
                Util.LogException(e);
            }

        }

        #endregion "Public Methods"
    }
}
