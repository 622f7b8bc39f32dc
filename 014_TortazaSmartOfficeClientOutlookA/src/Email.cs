/*
 * Wraps one email address string; the constructor stores its argument as given, so passing null
 * leaves EmailAddress null despite the empty-string field default.
 */
using System;
using Microsoft.Office.Interop.Outlook;

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    class Email
    {
        private string _EmailAddress = string.Empty;
        public string EmailAddress
        {
            get { return _EmailAddress; }
            set { _EmailAddress = value; }
        }
        public Email(string Email)
        {
            try
            {
                _EmailAddress = Email;
            }
            catch (System.Exception)
            {
               
            }
        }
    }
}
