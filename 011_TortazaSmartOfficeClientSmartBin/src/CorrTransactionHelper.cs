using System;
using System.Collections.Generic;
using System.Linq;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Collections.Generic;
using Constants = Tortaza.SmartOffice.Client.SmartBinderPro.Constants;

namespace Tortaza.SmartOffice.Client.SmartBinderPro
{
    /// <summary>
    /// CorrTransaction Helper class contains all corrtranssettings & corrtransaction
    /// details in local structure to prepare for binder document generation
    /// </summary>
    public class CorrTransactionHelper
    {
        #region "Fields"

        private string _UserId = string.Empty;
        private string _TransactionId = string.Empty;
        private CORRTRANSSETTINGS _Settings;
        private CORRTRANSACTION _CorrTrans;
        private DocumentHelper _DocHelper;
        /// <summary>
        /// Keyed by CorrTransactionID, so iteration follows the id order, not the sort sequence.
        /// </summary>
        private SortedDictionary<long, CORRTRANSACTION_PRIMARY> _ConfirmedRecipients = new SortedDictionary<long, CORRTRANSACTION_PRIMARY>();
        private string _selectedPrinter = string.Empty;
        private Int32 _FirstPageTrayKind;
        private Int32 _OtherPagesTrayKind;

        #endregion "Fields"

        #region"Properties"

        public DocumentHelper DocHelper { get { return _DocHelper; } }

        public string UserID { get { return _UserId; } }

        public string TransactionID { get { return _TransactionId; } }

        public CORRTRANSSETTINGS Settings { get { return _Settings; } }

        public CORRTRANSACTION CorrTransaction { get { return _CorrTrans; } }

        public SortedDictionary<long, CORRTRANSACTION_PRIMARY> ConfirmedRecipients { get { return _ConfirmedRecipients; } }

        public string SelectedPrinter { get { return _selectedPrinter; } set { _selectedPrinter = value; } }

        public Int32 FirstPageTrayKind { get { return _FirstPageTrayKind; } set { _FirstPageTrayKind = value; } }

        public Int32 OtherPagesTrayKind { get { return _OtherPagesTrayKind; } set { _OtherPagesTrayKind = value; } }

        #endregion"Properties"

        #region"Constructors"

        public CorrTransactionHelper(string userId, string transactionId)
        {
            _UserId = userId;
            _TransactionId = transactionId;
            _DocHelper = new DocumentHelper(this);
        }
        #endregion"Constructors"

        #region"Public Methods"

        /// <summary>
        /// Check if CorrTransactionID is present in ConfirmedRecipients
        /// </summary>
        /// <param name="corrTransId" cref="long">corrTransID corresponding to CorrTransactionID</param>
        /// <returns cref="bool" />
        public bool HasConfirmedRecipient(long corrTransId)
        {
            bool retVal = false;
            try
            {

                // Linear scan over values comparing each CorrTransactionID; false when the
                // collection is empty.
                foreach (CORRTRANSACTION_PRIMARY x in _ConfirmedRecipients.Values)
                {
                    retVal = x.CorrTransactionID == corrTransId;
                    if (retVal)
                    {
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                Util.LogException(e);
            }
            return retVal;
        }

        /// <summary>
        /// Parse CorrTrans Settings Object to a local Structure representin CorrTransSettings record
        /// </summary>
        /// <param name="objCorrTransSettings" cref="SmartObject">CorrTrans Settings SmartObject</param>
        /// <returns cref="bool">true/false</returns>
        public bool ParseCorrTransSettings(SmartObject objCorrTransSettings)
        {
            bool retVal = false;
            try
            {
                if (objCorrTransSettings != null)
                {
                    // Any exception from building the settings is swallowed without logging, and
                    // the method returns false while the earlier settings stay in place.
                    _Settings = new CORRTRANSSETTINGS(objCorrTransSettings);
                    retVal = true;
                }
            }
            catch (Exception)
            {
            }
            return retVal;
        }

        /// <summary>
        /// Parse CorrTransaction Object to a local Structure representin CorrTransaction record
        /// </summary>
        /// <param name="objCorrTrans" cref="SmartObject">CorrTransaction SmartObject</param>
        /// <returns cref="bool">true/false</returns>
        public bool ParseCorrTransaction(SmartObject objCorrTrans)
        {
            bool retVal = false;
            try
            {
                if (objCorrTrans != null)
                {
                    // The recipient for this id must already be confirmed; otherwise the indexer
                    // throws, the error is logged and false is returned.
                    long corrTransID = (objCorrTrans.GetAttrValue(Tortaza.SmartOffice.Client.SmartBinderPro.Constants.CorrTransaction.COL_CORRTRANSACTIONID)).ToLong();
                    // AddConfirmedRecipients has to run first, since it fills the collection read
                    // here.
                    _CorrTrans = new CORRTRANSACTION(_ConfirmedRecipients[corrTransID], objCorrTrans);
                    retVal = true;
                }
            }
            catch (Exception e)
            {
                Util.LogException(e);
            }
            return retVal;
        }

        /// <summary>
        /// Add CorrTransaction Confirmed Recipients to a local SortedDictionary, which is used
        /// to create records in WorkArea CorrTransPrimary Table
        /// </summary>
        /// <param name="objCorrTransRecords" cref="SmartObjectArray">CorrTransaction SmartObjects</param>
        /// <returns cref="bool">true/false</returns>
        public bool AddConfirmedRecipients(SmartObjectArray objCorrTransRecords)
        {
            bool retVal = false;
            try
            {
                // Replaces, not appends: earlier recipients are dropped even when the new array is
                // null or empty.
                _ConfirmedRecipients.Clear();
                if (!SmartObjectArray.IsNullOrEmpty(objCorrTransRecords))
                {
                    for (int i = 0; i < objCorrTransRecords.Count; i++)
                    {
                        SmartObject objTemp = objCorrTransRecords.GetAt(i);
                        long corrTransId = (objTemp.GetAttrValue(Tortaza.SmartOffice.Client.SmartBinderPro.Constants.CorrTransaction.COL_CORRTRANSACTIONID)).ToLong();
                        // The first record for a given id wins; later duplicates are ignored.
                        if (!_ConfirmedRecipients.Keys.Contains(corrTransId))
                        {
                            _ConfirmedRecipients.Add(corrTransId, new CORRTRANSACTION_PRIMARY(objTemp));
                        }
                    }
                    retVal = true;
                }
            }
            catch (Exception e)
            {
                Util.LogException(e);
            }
            // Returns false when the array is null or empty, or when reading a record fails.
            return retVal;
        }

        /// <summary>
        /// Sort CorrTransPrimary records based on SortSequence
        /// </summary>
        /// <param name="ConfirmedRecipients" cref="SortedDictionary{long,CORRTRANSACTION_PRIMARY}">CorrTransPrimary records</param>
        /// <returns cref="Dictionary{long,CORRTRANSACTION_PRIMARY}">CorrTransPrimary records ordered by SortSequence</returns>
        public Dictionary<long, CORRTRANSACTION_PRIMARY> SortRecipientsBySequence(SortedDictionary<long, CORRTRANSACTION_PRIMARY> ConfirmedRecipients)
        {
            Dictionary<long, CORRTRANSACTION_PRIMARY> retVal = new Dictionary<long, CORRTRANSACTION_PRIMARY>();
            try
            {

                // OrderBy is stable, so equal SortSequence values keep ascending id order. The
                // resulting Dictionary keeps this insertion order in practice, but the type does
                // not guarantee enumeration order.
                retVal = ConfirmedRecipients.OrderBy(x => x.Value.SortSequence).ToDictionary(X => X.Key, X => X.Value);
            }
            catch (Exception e)
            {
                Util.LogException(e);
            }
            // On failure an empty dictionary is returned.
            return retVal;
        }
#endregion "Public Methods"
    }
}
