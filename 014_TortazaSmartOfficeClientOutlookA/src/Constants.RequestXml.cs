/*
 * Static string tables that name the XML nodes of requests, in two forms. SIRequestXMLIds builds
 * XPath selectors that pick one SIRequest element by its id attribute. The insert and update
 * classes hold slash paths for SmartPad, contact, activity and message elements. In
 * SIRequestXMLIds, Contact and InsertMessage the paths are computed once by static initializers
 * through each class's GetXPath, so a field's prefix depends on fields declared above it. In
 * InsertSmartPad and UpdateSmartPad the fields are relative literals that GetXPath prefixes with
 * "request/" on demand. InsertActivity's paths start empty and are filled only when
 * InitializeStrings runs, using its mutable Transaction prefix.
 */
using System;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Net.NetworkInformation;
using System.Diagnostics;
namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    #region Outlook Request - important
    /// <summary>
    /// Each id field holds a full XPath that selects the one SIRequest child of SIRequests whose id
    /// attribute equals the given text.
    /// </summary>
    internal class SIRequestXMLIds
    {
        internal static string GetXPath(string stringNode)
        {
            return string.Format("{0}[@id=\"{1}\"]", ParentNode, stringNode);
        }

        internal static readonly string ParentNode = "SIRequests/SIRequest";
        internal static readonly string ContactSmartPad = GetXPath("CONTACT_SMARTPAD");
        internal static readonly string InsertContact = GetXPath("INSERT_CONTACT");
        internal static readonly string UpdateSmartPad = GetXPath("UPDATE_SMARTPAD");
        internal static readonly string InsertActivity = GetXPath("INSERT_ACTIVITY");
        internal static readonly string UpdateActivity = GetXPath("UPDATE_ACTIVITY");
        internal static readonly string InsertMessage = GetXPath("INSERT_MESSAGE");
    }
    #endregion
    
    #region InsertSmartpad Request - important
    /// <summary>
    /// Insert SmartPad Request
    /// </summary>
    internal class InsertSmartPad
    {
        /// <summary>
        /// The fields below are relative to the request element and are not prefixed themselves; to
        /// get a path from the document root a caller passes one through here, e.g. GetXPath(Note)
        /// gives request/insert/SmartPad/Note.
        /// </summary>
        internal static string GetXPath(string Node)
        {
            return string.Format("{0}/{1}", ParentNode, Node);
        }

        internal static readonly string ParentNode = "request";
        /// <summary>
        /// SmartPad selects the record element and the other fields are its children, but each is a
        /// separate literal, so renaming the element means editing every line.
        /// </summary>
        internal static readonly string SmartPad = "insert/SmartPad";
        internal static readonly string OfficeID = "insert/SmartPad/OfficeID";
        internal static readonly string LinkID = "insert/SmartPad/LinkID";
        internal static readonly string Keywords = "insert/SmartPad/Keywords";
        internal static readonly string Note = "insert/SmartPad/Note";
        internal static readonly string ContactID = "insert/SmartPad/ContactID";
        internal static readonly string LinkState = "insert/SmartPad/LinkState";
        internal static readonly string SmartPadType = "insert/SmartPad/SmartPadType";
        internal static readonly string LinkTable = "insert/SmartPad/LinkTable";
        internal static readonly string ParentLinkTable = "insert/SmartPad/ParentLinkTable";
        internal static readonly string ParentLinkID = "insert/SmartPad/ParentLinkID";
        internal static readonly string SPPost = "insert/SmartPad/SPPost";
        internal static readonly string Private = "insert/SmartPad/Private";
        internal static readonly string CreatedByID = "insert/SmartPad/CreatedByID";
        internal static readonly string Date = "insert/SmartPad/Date";
        internal static readonly string SmartPadIsDolAdvice = "insert/SmartPad/SmartPadIsDolAdvice";
        internal static readonly string SmartPadDolAdviceNotes = "insert/SmartPad/SmartPadDolAdviceNotes";
    }
    /// <summary>
    /// Mirrors InsertSmartPad under update/ instead of insert/, with ModifiedByID in place of
    /// CreatedByID, an id attribute path, and none of the link fields.
    /// </summary>
    internal class UpdateSmartPad
    {
        internal static string GetXPath(string Node)
        {
            return string.Format("{0}/{1}", ParentNode, Node);
        }

        internal static readonly string ParentNode = "request";
        internal static readonly string SmartPad = "update/SmartPad";
        internal static readonly string OfficeID = "update/SmartPad/OfficeID";
        internal static readonly string Keywords = "update/SmartPad/Keywords";
        internal static readonly string Note = "update/SmartPad/Note";
        internal static readonly string ContactID = "update/SmartPad/ContactID";
        internal static readonly string Private = "update/SmartPad/Private";
        internal static readonly string ModifiedByID = "update/SmartPad/ModifiedByID";
        internal static readonly string Date = "update/SmartPad/Date";
        internal static readonly string SmartPadId = "update/SmartPad/@id";
        internal static readonly string SmartPadIsDolAdvice = "update/SmartPad/SmartPadIsDolAdvice";
        internal static readonly string SmartPadDolAdviceNotes = "update/SmartPad/SmartPadDolAdviceNotes";
    }
    /// <summary>
    /// Fields built through GetXPath are paths from insert/Contact; the bare names that skip
    /// GetXPath are child element names, to be resolved relative to a node the caller has already
    /// selected.
    /// </summary>
    internal class Contact
    {
        internal static string GetXPath(string Node)
        {
            return string.Format("{0}/{1}", ParentNode, Node);
        }

        /// <summary>
        /// Declared before every field that calls GetXPath because initializers run top to bottom;
        /// the same applies to str_Phones and str_Addresses, which Phone and Addresses read.
        /// </summary>
        internal static readonly string ParentNode = "insert/Contact";
        internal static readonly string str_Addresses = "Addresses";
        internal static readonly string str_Phones = "Phones";
        internal static readonly string str_WebAddresses = "WebAddresses";

        internal static readonly string FirstName = GetXPath("FirstName");
        internal static readonly string LastName = GetXPath("LastName");
        internal static readonly string MiddleName = GetXPath("MiddleName");
        internal static readonly string Greeting = GetXPath("Greeting");
        internal static readonly string Title = GetXPath("Title");
        internal static readonly string Suffix = GetXPath("Suffix");
        internal static readonly string ContactType = GetXPath("ContactType");
        internal static readonly string EmployerName = GetXPath("EmployerName");
        internal static readonly string PrimaryAgentID = GetXPath("PrimaryAgentID");
        /// <summary>
        /// WebAddresses and WebAddr differ only in the final element name: the first gives
        /// insert/Contact/WebAddresses, the second insert/Contact/WebAddress.
        /// </summary>
        internal static readonly string WebAddresses = GetXPath("WebAddresses");
        internal static readonly string WebAddr = GetXPath("WebAddress");
        /// <summary>
        /// Unprefixed, so despite the field name this is the child element Address, not the
        /// WebAddress path above.
        /// </summary>
        internal static readonly string WebAddress = "Address";
        internal static readonly string WebAddressType = "WebAddressType";
        internal static readonly string Preferred = "Preferred";
        /// <summary>
        /// Person details sit one level deeper: GetXPath("Person/Dob") yields
        /// insert/Contact/Person/Dob.
        /// </summary>
        internal static readonly string DOB = GetXPath("Person/Dob");
        internal static readonly string Gender = GetXPath("Person/Gender");
        internal static readonly string Occupation = GetXPath("Person/Occupation");
        internal static readonly string JobTitle = GetXPath("Person/JobTitle");


        /// <summary>
        /// Resolves to the plural container insert/Contact/Phones; the phone names that follow
        /// carry no prefix.
        /// </summary>
        internal static readonly string Phone = GetXPath(str_Phones);
        internal static readonly string PhoneCountryCode = "CountryCode";
        internal static readonly string PhoneAreaCode = "AreaCode";
        internal static readonly string Number = "Number";
        internal static readonly string Extension = "Extension";
        internal static readonly string PhoneType = "PhoneType";
        internal static readonly string PhonePrimary = "Primary";

        internal static readonly string Addresses = GetXPath(str_Addresses);
        internal static readonly string AddressType = "AddressType";
        internal static readonly string AddressCity = "City";
        internal static readonly string AddressCountry = "Country";
        internal static readonly string AddressLine1 = "Line1";
        internal static readonly string AddressLine2 = "Line2";
        internal static readonly string AddressPostal = "Postal";
        internal static readonly string AddressState = "State";

        internal static readonly string Source = GetXPath("Source");
        internal static readonly string SubSource = GetXPath("SubSource");
        internal static readonly string Type = GetXPath("Type");
        internal static readonly string ContactSubType = GetXPath("ContactSubType");
        internal static readonly string TaxID = GetXPath("TaxID");
        internal static readonly string Remark = GetXPath("Remark");
        internal static readonly string Marital = GetXPath("Person/Marital");
        internal static readonly string DriverLicNo = GetXPath("Person/DriverLicNo");
        internal static readonly string DriverLicExp = GetXPath("Person/DriverLicExp");


    }
    #endregion
    #region XMLTags
    /// <summary>
    /// Bare element and attribute names with no path; casing is not uniform (Type holds lowercase
    /// "type" while Contact holds "Contact"), and XML names are case-sensitive, so each must be
    /// used exactly as written.
    /// </summary>
    internal class XMLTags
    {
        internal static readonly string error = "error";
        internal static readonly string code = "code";
        internal static readonly string _status = "_status";
        internal static readonly string request = "request";
        internal static readonly string response = "response";
        internal static readonly string version = "version";
        internal static readonly string insert = "insert";
        /// <summary>
        /// Holds the value 1.0 rather than a tag name, unlike the entries around it.
        /// </summary>
        internal static readonly string XmlVersion = "1.0";
        internal static readonly string FolderID = "FolderID";
        internal static readonly string OfficeID = "OfficeID";
        internal static readonly string UserID = "UserID";
        internal static readonly string EZMailFolder = "EZMailFolder";
        internal static readonly string WebAddress = "WebAddress";
        internal static readonly string FullName = "FullName";
        internal static readonly string Address = "Address";
        internal static readonly string KeyRelation = "KeyRelation";
        internal static readonly string Contact = "Contact";      
        /// <summary>
        /// method
        /// </summary>
        internal static readonly string Method = "method";     
        internal static readonly string Activity = "Activity";
        internal static readonly string Text = "Text";
        internal static readonly string Type = "type";
        internal static readonly string RefId = "refid";
    }
    #endregion           
    #region Licenses.. for easy access
    /// <summary>
    /// Identifiers kept as strings, so any comparison against them is by text; the same text can
    /// mean something else in UserRoles (both classes hold "28"), so a value is only meaningful
    /// together with its class.
    /// </summary>
    internal class Licenses
    {
        internal static readonly string INVESTMENT = "1";
        internal static readonly string PCM = "5";
        internal static readonly string POLICY = "22";
        internal static readonly string OPPORTUNITY = "28";
        internal static readonly string Advisor_Contract_License = "26";
        internal static readonly string PRODDASHBOARD = "38";
    }
    #endregion

    #region User Roles.. for easy access
    /// <summary>
    /// PRODDASHBOARD here holds "154", not the text of Licenses.PRODDASHBOARD, so the class name
    /// must stay on every reference to either.
    /// </summary>
    internal class UserRoles
    {
        internal static readonly string PRODDASHBOARD = "154";
        internal static readonly string PRESALEACTIVITY = "148";
        internal static readonly string SYNC_ROLE_OUTLOOK = "28";
        internal static readonly string SYNC_ROLE_EXCHANGESYNC = "217";
        internal static readonly string ROLE_OLPLUGIN = "220";
        internal static readonly string ROLE_MASSCORRESPONDENCE = "75";

    }
    #endregion

    /// <summary>
    /// InsertActivity Request
    /// </summary>
    internal class InsertActivity
    {
        /// <summary>
        /// Reads Transaction at call time; with the default "insert", GetXPath("Date") gives
        /// insert/Activity/Date. ParentNode plays no part in the result.
        /// </summary>
        internal static string GetXPath(string Node)
        {
            return string.Format("{0}/{1}", Transaction + "/Activity", Node);
        }
        /// <summary>
        /// Not readonly: a caller may set another prefix, but the path fields only change when
        /// InitializeStrings runs again.
        /// </summary>
        internal static string Transaction="insert";
        internal static readonly string ParentNode = "request";

        /// <summary>
        /// These start as empty strings and stay empty until InitializeStrings is called, so
        /// reading one before that gives an empty XPath.
        /// </summary>
        internal static string ActivityType = string.Empty;
        internal static string Date = string.Empty;
        internal static string EndDate = string.Empty;
        internal static string Subject = string.Empty;
        internal static string Time = string.Empty;
        internal static string ToDo = string.Empty;
        internal static string ActivitySubType = string.Empty;
        internal static string Reason = string.Empty;
        internal static string RemindAt = string.Empty;
        internal static string ContactID = string.Empty;
        internal static string AllDayEvent = string.Empty;
        internal static string Place = string.Empty;

        /// <summary>
        /// Rebuilds every path from the current Transaction; because the fields are static, a call
        /// after changing Transaction changes the paths seen by all callers at once.
        /// </summary>
        internal static void InitializeStrings()
        {
            ActivityType = GetXPath("ActivityType");
            Date = GetXPath("Date");
            EndDate = GetXPath("EndDate");
            Subject = GetXPath("Subject");
            Time = GetXPath("Time");
            ToDo = GetXPath("ToDo");
            ActivitySubType = GetXPath("ActivitySubType");
            Reason = GetXPath("Reason");
            RemindAt = GetXPath("RemindAt");
            ContactID = GetXPath("ContactID");
            AllDayEvent = GetXPath("AllDayEvent");
            Place = GetXPath("Place");
        }
    }

    /// <summary>
    /// InsertMessage Request
    /// </summary>
    internal class InsertMessage
    {
        /// <summary>
        /// Fixed prefix, unlike InsertActivity; Content resolves to insert/Message/Content as soon
        /// as the class initializes, with no init call needed.
        /// </summary>
        internal static string GetXPath(string Node)
        {
            return string.Format("{0}/{1}", "insert/Message", Node);
        }

        internal static readonly string Subject = GetXPath("Subject");
        internal static readonly string Content = GetXPath("Content");
        internal static readonly string SourceOfficeId = GetXPath("SourceOfficeId");
    }
    /// <summary>
    /// Its one value has the same text as Constants.LetterContact.
    /// </summary>
    internal class  CatalogSearch
    {
        public static readonly string CatalogLetterContact = "LetterContact";


    }
}
