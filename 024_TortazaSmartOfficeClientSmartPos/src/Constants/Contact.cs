namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
   /// <summary>
    /// Contact, class holds the request method related data.
   /// </summary>
   class Contact
   {
       /// <summary>
       /// Id The 'id' attribute of the Web Address.
       /// </summary>
       public static readonly string Id = "update/Contact/@id";
       /// <summary>
       /// Address A valid email address or URL.
       /// </summary>
       public static readonly string Address = "update/Contact/WebAddresses/WebAddress/Address";
       // tags
       /// <summary>
       /// First name of the Contact.
       /// </summary>
       public static readonly string FirstName = "insert/Contact/FirstName";
       /// <summary>
       /// Greeting used to address this person in emails and letters, e.g., 'Dear Bill'.
       /// </summary>
       public static readonly string Greeting = "insert/Contact/Greeting";
       /// <summary>
       /// Last name of the Contact.
       /// </summary>
       public static readonly string LastName = "insert/Contact/LastName";
       /// <summary>
       /// ContactType of sender of the Email.
       /// </summary>
       public static readonly string ContactType = "insert/Contact/ContactType";
       /// <summary>
       /// WebAddress of sender of the Email.
       /// </summary>
       public static readonly string WebAddress = "insert/Contact/WebAddresses/WebAddress/Address";
       /// <summary>
       /// Phone attribute.
       /// </summary>
       public static readonly string Phone = "Phone";
       /// <summary>
       /// AreaCode attribute.
       /// </summary>
       public static readonly string AreaCode = "AreaCode";
       /// <summary>
       /// CountryCode attribute.
       /// </summary>
       public static readonly string CountryCode = "CountryCode";
       /// <summary>
       /// Number attribute.
       /// </summary>
       public static readonly string Number = "Number";
       /// <summary>
       /// PhoneType attribute.
       /// </summary>
       public static readonly string PhoneType = "PhoneType";
       /// <summary>
       /// Preferred attribute.
       /// </summary>
       public static readonly string Preferred = "Preferred";
       /// <summary>
       /// AddressType attribute.
       /// </summary>
       public static readonly string AddressType = "AddressType";
       /// <summary>
       /// City attribute.
       /// </summary>
       public static readonly string City = "City";
       /// <summary>
       /// Country attribute.
       /// </summary>
       public static readonly string Country = "Country";
       /// <summary>
       /// Line1 attribute.
       /// </summary>
       public static readonly string Line1 = "Line1";
       /// <summary>
       /// Line2 attribute.
       /// </summary>
       public static readonly string Line2 = "Line2";
       /// <summary>
       /// Postal attribute.
       /// </summary>
       public static readonly string Postal = "Postal";
       /// <summary>
       /// State attribute.
       /// </summary>
       public static readonly string State = "State";

    }
}
