/*
 * Holds one contact's data: name parts, phones, three email slots, three flat postal addresses
 * (Address_*, BusinessAddress_* and OtherAddress_*), personal and licence details, an optional
 * XDocument and a preferred mailing address typed with Outlook's OlMailingAddress enum. The class
 * is pure storage, with no validation, parsing or conversion. Every string field starts as an
 * empty string, so readers can compare or concatenate without null checks unless a caller assigns
 * null. Phones and Addresses are the exception: they are null until assigned and hold Phone and
 * Address values keyed by string.
 */
using System.Xml.Linq;
using System.Collections.Generic;
using Microsoft.Office.Interop.Outlook;
using System;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    class ContactInfo
    {
        /// <summary>
        /// Every string property shares this empty-string default; setters do not block null, so a
        /// reader can still meet null after an assignment.
        /// </summary>
        private string _ContactID = string.Empty;
        private string _FirstName = string.Empty;
        private string _LastName = string.Empty;
        private string _FullName = string.Empty;
        private string _CompanyName = string.Empty;
        private string _HomePhone = string.Empty;
        private string _BusinessPhone = string.Empty;
        /// <summary>
        /// Dates are held as text with no parsing or format check, so their format is whatever the
        /// caller supplied.
        /// </summary>
        private string _Dob = string.Empty;
        private string _Gender = string.Empty;
        /// <summary>
        /// Three independent email slots; nothing here picks one as primary or keeps them distinct.
        /// </summary>
        private string _EmailAddress = string.Empty;
        private string _EmailAddress1 = string.Empty;
        private string _EmailAddress2 = string.Empty;
        /// <summary>
        /// Defaults to olHome, so a contact with no explicit choice reports the home address as
        /// preferred.
        /// </summary>
        private OlMailingAddress _oPreferredAddress = OlMailingAddress.olHome;
        private string _ContactType = string.Empty;
        private string _Greeting = string.Empty;
        /// <summary>
        /// Income is text, not a number, so any arithmetic needs the caller to parse it.
        /// </summary>
        private string _Income = string.Empty;
        private string _MiddleName = string.Empty;
        private string _Title = string.Empty;
        private string _Suffix = string.Empty;
        private string _MaritalStatus = string.Empty;
        private string _Source = string.Empty;
        private string _SubSource = string.Empty;
        /// <summary>
        /// Type and SubType are separate fields from ContactType and from Source and SubSource;
        /// nothing here ties one to another.
        /// </summary>
        private string _Type = string.Empty;
        private string _SubType = string.Empty;
        private string _TaxID = string.Empty;
        private string _SS = string.Empty;
        private string _LicenseNum = string.Empty;
        private string _LicenseExpDate = string.Empty;
        private string _Remarks = string.Empty;
        private string _PrimaryAdvisor = string.Empty;
        private string _JobTitle = string.Empty;
        /// <summary>
        /// Null until PersonalInfoXdoc is assigned, unlike the string fields.
        /// </summary>
        private XDocument _XdocPersonalInfo;
        /// <summary>
        /// Backing fields for the Address_* properties; the field names drop the prefix, so search
        /// by property name when tracing a value.
        /// </summary>
        private string _Line1 = string.Empty;
        private string _City = string.Empty;
        private string _State = string.Empty;
        private string _Postal = string.Empty;
        private string _Country = string.Empty;
        /// <summary>
        /// Backing fields for the BusinessAddress_* properties.
        /// </summary>
        private string _BusinessLine1 = string.Empty;
        private string _BusinessCity = string.Empty;
        private string _BusinessState = string.Empty;
        private string _BusinessPostal = string.Empty;
        private string _BusinessCountry = string.Empty;
        /// <summary>
        /// Backing fields for the OtherAddress_* properties.
        /// </summary>
        private string _OtherAddressLine1 = string.Empty;
        private string _OtherAddressCity = string.Empty;
        private string _OtherAddressState = string.Empty;
        private string _OtherAddressPostal = string.Empty;
        private string _OtherAddressCountry = string.Empty;

        /// <summary>
        /// Empty until set; there is no check here that an ID is present before the contact is
        /// used.
        /// </summary>
        internal string ContactID
        {
            get { return _ContactID; }
            set { _ContactID = value; }
        }
        internal string FirstName
        {
            get { return _FirstName; }
            set { _FirstName = value; }
        }
        internal string LastName
        {
            get { return _LastName; }
            set { _LastName = value; }
        }
        /// <summary>
        /// Stored separately from FirstName, MiddleName and LastName and not computed from them, so
        /// changing a name part leaves FullName as it was.
        /// </summary>
        internal string FullName
        {
            get { return _FullName; }
            set { _FullName = value; }
        }
        internal string CompanyName
        {
            get { return _CompanyName; }
            set { _CompanyName = value; }
        }
        /// <summary>
        /// Two flat phone numbers kept apart from the Phones dictionary; nothing here keeps them in
        /// step.
        /// </summary>
        internal string HomePhone
        {
            get { return _HomePhone; }
            set { _HomePhone = value; }
        }
        internal string BusinessPhone
        {
            get { return _BusinessPhone; }
            set { _BusinessPhone = value; }
        }
        internal string Dob
        {
            get { return _Dob; }
            set { _Dob = value; }
        }
        internal string Gender
        {
            get { return _Gender; }
            set { _Gender = value; }
        }
        internal string EmailAddress
        {
            get { return _EmailAddress; }
            set { _EmailAddress = value; }
        }
        internal string EmailAddress1
        {
            get { return _EmailAddress1; }
            set { _EmailAddress1 = value; }
        }
        internal string EmailAddress2
        {
            get { return _EmailAddress2; }
            set { _EmailAddress2 = value; }
        }
        /// <summary>
        /// A single line; the flat address has no second street line.
        /// </summary>
        internal string Address_Line1
        {
            get { return _Line1; }
            set { _Line1 = value; }
        }
        internal string Address_City
        {
            get { return _City; }
            set { _City = value; }
        }
        internal string Address_State
        {
            get { return _State; }
            set { _State = value; }
        }
        internal string Address_Postal
        {
            get { return _Postal; }
            set { _Postal = value; }
        }
        internal string Address_Country
        {
            get { return _Country; }
            set { _Country = value; }
        }
        internal string BusinessAddress_Line1
        {
            get { return _BusinessLine1; }
            set { _BusinessLine1 = value; }
        }
        internal string BusinessAddress_City
        {
            get { return _BusinessCity; }
            set { _BusinessCity = value; }
        }
        internal string BusinessAddress_State
        {
            get { return _BusinessState; }
            set { _BusinessState = value; }
        }
        internal string BusinessAddress_Postal
        {
            get { return _BusinessPostal; }
            set { _BusinessPostal = value; }
        }
        internal string BusinessAddress_Country
        {
            get { return _BusinessCountry; }
            set { _BusinessCountry = value; }
        }
        internal string OtherAddress_Line1
        {
            get { return _OtherAddressLine1; }
            set { _OtherAddressLine1 = value; }
        }
        internal string OtherAddress_City
        {
            get { return _OtherAddressCity; }
            set { _OtherAddressCity = value; }
        }
        internal string OtherAddress_State
        {
            get { return _OtherAddressState; }
            set { _OtherAddressState = value; }
        }
        internal string OtherAddress_Postal
        {
            get { return _OtherAddressPostal; }
            set { _OtherAddressPostal = value; }
        }
        internal string OtherAddress_Country
        {
            get { return _OtherAddressCountry; }
            set { _OtherAddressCountry = value; }
        }
        /// <summary>
        /// Typed as the Outlook enum, so only OlMailingAddress values can be assigned.
        /// </summary>
        internal OlMailingAddress oPreferredAddress
        {
            get { return _oPreferredAddress; }
            set { _oPreferredAddress = value; }
        }
        /// <summary>
        /// Exposes the XDocument itself, not a copy, so edits through the returned document change
        /// the one this contact holds.
        /// </summary>
        internal XDocument PersonalInfoXdoc
        {
            get { return _XdocPersonalInfo; }
            set { _XdocPersonalInfo = value; }
        }
        internal string ContactType
        {
            get { return _ContactType; }
            set { _ContactType = value; }
        }
        internal string Greeting
        {
            get { return _Greeting; }
            set { _Greeting = value; }
        }
        internal string Income
        {
            get { return _Income; }
            set { _Income = value; }
        }
        internal string MiddleName
        {
            get { return _MiddleName; }
            set { _MiddleName = value; }
        }
        internal string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }
        internal string Suffix
        {
            get { return _Suffix; }
            set { _Suffix = value; }
        }
        internal string MaritalStatus
        {
            get { return _MaritalStatus; }
            set { _MaritalStatus = value; }
        }
        internal string Source
        {
            get { return _Source; }
            set { _Source = value; }
        }
        internal string SubSource
        {
            get { return _SubSource; }
            set { _SubSource = value; }
        }
        internal string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        internal string SubType
        {
            get { return _SubType; }
            set { _SubType = value; }
        }
        internal string TaxID
        {
            get { return _TaxID; }
            set { _TaxID = value; }
        }
        internal string SS
        {
            get { return _SS; }
            set { _SS = value; }
        }
        internal string LicenseNum
        {
            get { return _LicenseNum; }
            set { _LicenseNum = value; }
        }
        internal string LicenseExpDate
        {
            get { return _LicenseExpDate; }
            set { _LicenseExpDate = value; }
        }
        internal string Remarks
        {
            get { return _Remarks; }
            set { _Remarks = value; }
        }
        internal string PrimaryAdvisor
        {
            get { return _PrimaryAdvisor; }
            set { _PrimaryAdvisor = value; }
        }
        internal string JobTitle
        {
            get { return _JobTitle; }
            set { _JobTitle = value; }
        }
        /// <summary>
        /// Null until a dictionary is assigned, so callers must create one before adding a Phone;
        /// keys are strings and Dictionary.Add throws on a repeated key.
        /// </summary>
        internal Dictionary<string,Phone> Phones { get; set; }
        /// <summary>
        /// Held apart from the flat Address_*, BusinessAddress_* and OtherAddress_* fields; nothing
        /// in this class copies values between the two forms.
        /// </summary>
        internal Dictionary<string,Address> Addresses { get; set; }
    }
}
