/*
 * Holds a first name, a greeting and the R and M area-code and phone-number pairs as six string
 * properties, each starting as an empty string.
 */
namespace Tortaza.SmartOffice.Client.SmartPost {
    class FormStruct {

        #region Variables
        private string _FirstName;
        private string _Greeting;
        private string _RAreaCode;
        private string _RPhoneNo;
        private string _MAreaCode;
        private string _MPhoneNo;
        #endregion

        #region Properties
        /// <summary>
        /// Each property reads and writes its backing field directly, with no trimming, validation
        /// or null check on assignment.
        /// </summary>
        public string FirstName {
            get { return _FirstName; }
            set { _FirstName = value; }
        }
        public string Greeting {
            get { return _Greeting; }
            set { _Greeting = value; }
        }
        public string RAreaCode {
            get { return _RAreaCode; }
            set { _RAreaCode = value; }
        }
        public string RPhoneNo {
            get { return _RPhoneNo; }
            set { _RPhoneNo = value; }
        }
        public string MAreaCode {
            get { return _MAreaCode; }
            set { _MAreaCode = value; }
        }
        public string MPhoneNo {
            get { return _MPhoneNo; }
            set { _MPhoneNo = value; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Starting every field at string.Empty lets a new instance be read or concatenated without
        /// null checks, though a setter can still store null later.
        /// </summary>
        public FormStruct() {
            _FirstName = string.Empty;
            _Greeting = string.Empty;
            _RAreaCode = string.Empty;
            _RPhoneNo = string.Empty;
            _MAreaCode = string.Empty;
            _MPhoneNo = string.Empty;
        }
        #endregion
    }
}
