using System.Collections;

using Tortaza.SmartOffice.Client.SmartBinder.Util;

namespace Tortaza.SmartOffice.Client.SmartBinder
{
    /// <summary>
    /// The save dialog of a letter (neither a report nor a signature) for DataHelper's
    /// InsertUpdateLetter: FormSaveFormLetter's dialog behind IDocumentSave. The form letter's
    /// title is the template name; a letter that is saved as new is a new letter.
    /// </summary>
    internal class FormSave : FormSaveFormLetter, IDocumentSave
    {
        private bool _NoDelete = false;
        private string _EmailSubject = string.Empty;

        public SmartObject LetterDetails
        {
            set
            {
                if (value == null)
                    return;
                Private = SmartUtil.ToBool(value.GetAttrValue(SmartBinderConstants.LetterSearch.COL_PRIVATE));
                _NoDelete = SmartUtil.ToBool(value.GetAttrValue(SmartBinderConstants.LetterSearch.COL_NODELETE));
            }
        }

        public bool SaveAsNew
        {
            get { return NewLetter; }
            set { NewLetter = value; }
        }

        public string TemplateName
        {
            get { return Title; }
            set { Title = value; }
        }

        public int CallingButton { set { } }

        public string Method { set { } }

        public string ExpiresOn { get { return string.Empty; } }

        public string HipaaProtected { get { return string.Empty; } }

        public string EmailSubject
        {
            get { return _EmailSubject; }
            set { _EmailSubject = value; }
        }

        public bool Marketing { get { return false; } }

        public bool NoDelete { get { return _NoDelete; } }

        public string MergeCodes { set { } }

        public Hashtable UserInputPrompts { get { return null; } }
    }
}
