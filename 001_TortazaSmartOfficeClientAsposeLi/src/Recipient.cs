/// <summary>
/// Summary description for Recipient.
/// </summary>
namespace Tortaza.SmartOffice.Client.AsposeLibEx
{
    /// <summary>
    /// Holds one address with its display name; SMTPMail.AddRecipient stores these per recipient
    /// type and turns each one into a MailAddress when the message is built.
    /// </summary>
    public class Recipient
    {
        private string _address = string.Empty;
        private string _displayname = string.Empty;

        public string Address
        {
            get {return _address;}
            set {_address = value;}
        }

        public string DisplayName
        {
            get { return _displayname;}
            set {_displayname = value;}
        }

        public Recipient()
        { }

        /// <summary>
        /// Stores both values exactly as given, with no checking.
        /// </summary>
        public Recipient(string address, string displayname)
        {
            this._address = address;
            this._displayname = displayname;
        }
    }
}
