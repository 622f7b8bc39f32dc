/*
 * Holds identifiers, file details, flags and text for a letter as one mutable record. Each public
 * property reads and writes one private backing field, with no validation, conversion or change
 * notification. Whatever a caller assigns, null included, comes back unchanged. Fields start as
 * empty strings, DateTime.MinValue or false, so a new instance returns no nulls until a caller
 * assigns one.
 */
using System;


namespace Tortaza.SmartOffice.Client.SmartBinderWordPlugin
{
    /// <summary>
    /// Being internal, it is visible only inside its own assembly. With no constructor declared,
    /// callers fill it through the setters or an object initializer after default construction.
    /// </summary>
    internal class LetterInfo
    {
        /// <summary>
        /// Empty string, not null, marks an unset identifier here and in the string fields below. A
        /// check such as string.IsNullOrEmpty therefore covers both a fresh instance and an
        /// explicit null assignment.
        /// </summary>
        private string _LetterId = string.Empty;
        private string _ContactId = string.Empty;
        private string _PolicyId = string.Empty;
        private string _TemplateId = string.Empty;
        private string _Type = string.Empty;
        private string _ModuleId = string.Empty;
        private string _SSId = string.Empty;
        private string _FileName = string.Empty;
        /// <summary>
        /// DateTime.MinValue marks "never set". Comparing LastUploadTime with DateTime.MinValue
        /// shows whether a time was ever stored.
        /// </summary>
        private DateTime _LastUploadTime = DateTime.MinValue;
        /// <summary>
        /// ReadOnly and Private are kept as text, not bool, so this class never decides which value
        /// means yes. Callers compare the string themselves, and a fresh instance holds an empty
        /// string.
        /// </summary>
        private string _ReadOnly = string.Empty;
        private string _LinkID = string.Empty;
        private string _LinkTable = string.Empty;
        private string _Private = string.Empty;
        private string _FileLocation = string.Empty;
        /// <summary>
        /// This is the only boolean field, so an instance reports false until a caller sets it.
        /// </summary>
        private bool _bInvokeFromSO = false;
        private string _LetterTitle = string.Empty;
        private string _Method = string.Empty;
        private string _EmailSubject = string.Empty;

        /// <summary>
        /// The setter stores the given reference directly. Assigning null replaces the empty
        /// default, so readers cannot assume a non-null value after any assignment.
        /// </summary>
        public string LetterID
        {
            get
            {
                return _LetterId;
            }
            set
            {
                _LetterId = value;
            }
        }

        public string ContactID
        {
            get
            {
                return _ContactId;
            }
            set
            {
                _ContactId = value;
            }
        }

        public string PolicyID
        {
            get
            {
                return _PolicyId;
            }
            set
            {
                _PolicyId = value;
            }
        }

        public string TemplateId
        {
            get
            {
                return _TemplateId;
            }
            set
            {
                _TemplateId = value;
            }
        }

        public string Type
        {
            get
            {
                return _Type;
            }
            set
            {
                _Type = value;
            }
        }

        public string ModuleID
        {
            get
            {
                return _ModuleId;
            }
            set
            {
                _ModuleId = value;
            }
        }

        public string SSID
        {
            get
            {
                return _SSId;
            }
            set
            {
                _SSId = value;
            }
        }

        public string FileName
        {
            get
            {
                return _FileName;
            }
            set
            {
                _FileName = value;
            }
        }

        /// <summary>
        /// The DateTime is stored as given, and its Kind is kept; no conversion to UTC or local
        /// time happens here.
        /// </summary>
        public DateTime LastUploadTime
        {
            get
            {
                return _LastUploadTime;
            }
            set
            {
                _LastUploadTime = value;
            }
        }

        public string ReadOnly
        {
            get
            {
                return _ReadOnly;
            }
            set
            {
                _ReadOnly = value;
            }
        }

        public string LinkID
        {
            get
            {
                return _LinkID;
            }
            set
            {
                _LinkID = value;
            }
        }

        public string LinkTable
        {
            get
            {
                return _LinkTable;
            }
            set
            {
                _LinkTable = value;
            }
        }

        public string Private
        {
            get
            {
                return _Private;
            }
            set
            {
                _Private = value;
            }
        }

        public string FileLocation
        {
            get
            {
                return _FileLocation;
            }
            set
            {
                _FileLocation = value;
            }
        }

        public bool InvokeFromSO
        {
            get
            {
                return _bInvokeFromSO;
            }
            set
            {
                _bInvokeFromSO = value;
            }
        }

        public string LetterTitle
        {
            get
            {
                return _LetterTitle;
            }
            set
            {
                _LetterTitle = value;
            }
        }

        public string Method
        {
            get
            {
                return _Method;
            }
            set
            {
                _Method = value;
            }
        }
        /// <summary>
        /// EmailSubject follows the same pattern: it starts empty and is returned exactly as last
        /// set.
        /// </summary>
        public string EmailSubject
        {
            get
            {
                return _EmailSubject;
            }
            set
            {
                _EmailSubject = value;
            }
        }
    }
}
