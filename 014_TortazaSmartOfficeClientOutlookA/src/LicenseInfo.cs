/*
 * Holds eight boolean licence and role flags, covering advisor status and policy, PCM, investment,
 * opportunity, production dashboard, contract and presale entries; it only stores them.
 */
namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    class LicenseInfo
    {
        /// <summary>
        /// Every flag defaults to false, so an instance nobody has filled in reports no licences
        /// and no roles, and callers that branch on these flags get the restrictive answer until
        /// the values are set.
        /// </summary>
        private bool _isAdvisor;
        private bool _hasPolicy;
        private bool _hasPCM;
        private bool _hasInvestement;
        private bool _hasOppotunity;
        private bool _hasProdDashBoard;
        private bool _hasContractLicense;
        private bool _hasPresaleRole;
        internal bool IsAdvisor
        {
            get { return _isAdvisor; }
            set { _isAdvisor = value; }
        }
        internal bool HasPolicy
        {
            get { return _hasPolicy; }
            set { _hasPolicy = value; }
        }
        internal bool HasPCM
        {
            get { return _hasPCM; }
            set { _hasPCM = value; }
        }
        internal bool HasInvestement
        {
            get { return _hasInvestement; }
            set { _hasInvestement = value; }
        }
        internal bool HasOppotunity
        {
            get { return _hasOppotunity; }
            set { _hasOppotunity = value; }
        }
        internal bool HasProdDashBoard
        {
            get { return _hasProdDashBoard; }
            set { _hasProdDashBoard = value; }
        }
        internal bool HasContractLicense
        {
            get { return _hasContractLicense; }
            set { _hasContractLicense = value; }
        }
        internal bool HasPresaleRole
        {
            get { return _hasPresaleRole; }
            set { _hasPresaleRole = value; }
        }
    }
}
