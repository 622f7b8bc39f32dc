/*
 * Declares the property contract for saving a letter. Set-only members such as LetterDetails,
 * ContactName, CallingButton, Method and MergeCodes take values in. Get-only members such as
 * Keyword, Category, Purpose and the flags only hand values back. SaveAsNew, LetterType,
 * TemplateName, Private and EmailSubject work both ways. Callers can't read back the set-only
 * values through this interface.
 */
using System.Collections;

namespace Tortaza.SmartOffice.Client.SmartBinder
{
    internal interface IDocumentSave
    {
        SmartObject LetterDetails
        {
            set;
        }
        bool SaveAsNew
        {
            get;
            set;
        }
        string ContactName
        {
            set;
        }
        string LetterType
        {
            get;
            set;
        }
        string TemplateName
        {
            get;
            set;
        }
        int CallingButton
        {
            set;
        }
        string Method
        {
            set;
        }
        string Keyword
        {
            get;
        }
        string Category
        {
            get;
        }
        string Purpose
        {
            get;
        }
        bool Private
        {
            get;
            set;
        }
        bool Solicitation
        {
            get;
        }
        bool MarkFinal
        {
            get;
        }
        string ExpiresOn
        {
            get;
        }
        /// <summary>
        /// A string, not a bool like the other flags, so callers must compare its text.
        /// </summary>
        string HipaaProtected
        {
            get;
        }
        string EmailSubject
        {
            get;
            set;
        }
        bool Marketing
        {
            get;
        }
        bool NoDelete
        {
            get;
        }
        bool PrintUsingEditor
        {
            get;
        }
        string MergeCodes
        {
            set;
        }
        /// <summary>
        /// An untyped Hashtable, so callers must cast both keys and values themselves.
        /// </summary>
        Hashtable UserInputPrompts
        {
            get;
        }
    }
}
