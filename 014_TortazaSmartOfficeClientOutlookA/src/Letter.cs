/*
 * Holds the descriptive fields of one letter as plain strings, with no validation, parsing or
 * behavior beyond storing and returning each value. Callers may set and read the properties in any
 * order, and no field depends on another.
 */
namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    public class Letter
    {
        /// <summary>
        /// LetterName, LetterID, Modifiedby and the subject start as empty strings, so reading them
        /// before any set gives an empty string rather than null.
        /// </summary>
        private string _LetterName=string.Empty;
        private string _LetterID = string.Empty;
        /// <summary>
        /// These five fields have no initializer, so they read as null until set, and callers must
        /// handle null.
        /// </summary>
        private string _CreatedOn;
        private string _ModifiedOn;
        private string _Category;
        private string _Keyword;
        private string _Createdby;
        private string _Modifiedby=string.Empty;
        private string _DefaultSubject=string.Empty;
      
        public string LetterName
        {

            get
            {
                return _LetterName;
            }

            set
            {
                // Each setter stores the value exactly as given, null included, with no trimming
                // or checks.
                _LetterName = value;

            }

        }

        public string LetterID
        {

            get
            {
                return _LetterID;
            }

            set
            {
                _LetterID = value;

            }
        }

        /// <summary>
        /// Creation and modification times are kept as text, with no format checked or converted.
        /// </summary>
        public string CreatedOn
        {

            get
            {
                return _CreatedOn;
            }

            set
            {
                _CreatedOn = value;

            }
        }

        public string ModifiedOn
        {

            get
            {
                return _ModifiedOn;
            }

            set
            {
                _ModifiedOn = value;

            }
        }

        public string Category
        {

            get
            {
                return _Category;
            }

            set
            {
                _Category = value;

            }
        }

        public string Keyword
        {

            get
            {
                return _Keyword;
            }

            set
            {
                _Keyword = value;

            }
        }

        public string Createdby
        {

            get
            {
                return _Createdby;
            }

            set
            {
                _Createdby = value;

            }
        }
        public string Modifiedby
        {

            get
            {
                return _Modifiedby;
            }

            set
            {
                _Modifiedby = value;

            }
        }
        /// <summary>
        /// Subject reads and writes _DefaultSubject, so the property name differs from its field
        /// name.
        /// </summary>
        public string Subject
        {

            get
            {
                return _DefaultSubject;
            }
            set
            {
                _DefaultSubject = value;

            }
        }
    }
}
