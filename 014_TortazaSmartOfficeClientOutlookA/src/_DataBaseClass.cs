/*
 * Phone and Address are the value types of ContactInfo's Phones and Addresses dictionaries. Each
 * carries a type code with display text and a Preferred flag; a phone is split into country code,
 * area code and number, and an address into street, city, state, country and zip.
 */
namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    class Phone
    {
        internal string PhoneType { get; set; }
        internal string CountryCode { get; set; }
        internal string AreaCode { get; set; }
        internal string Number { get; set; }
        internal string PhoneTypeText { get; set; }
        internal bool Preferred { get; set; }
    }
    class Address
    {
        internal string AddressType { get; set; }
        internal string AddressTypeText { get; set; }
        internal string Street { get; set; }
        internal string City { get; set; }
        internal string State { get; set; }
        internal string Country { get; set; }
        internal string Zip { get; set; }
        internal bool Preferred { get; set; }
    }
}
