/*
 * Resolves which server contact matches an Outlook contact or e-mail address, then fetches that
 * contact's related records into DataTables for the add-in's views. These records include notes,
 * policies, documents, benefits, accounts, opportunities, activities, licences, contracts,
 * production, letters, positions, presale cases and relations. GetContactDetails has to run first:
 * it settles _ContactID from the SIManager e-mail cache, the mail-view e-mail lookup or a
 * field-based search, and most later Get* methods do nothing while _ContactID is empty. Most Get*
 * methods fill one shared RequestInfo, hand it to Util.GetDataFromResponse, keep the resulting
 * table only when it has rows (otherwise null), reformat it through FormatColumns and lookup
 * helpers, and then call Reset on the request object. Most failures are logged through SIManager
 * rather than thrown, so callers learn of empty results through the Has* flags and null tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Linq;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using System.Data;
using System.Xml;

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    /// <summary>
    /// Holds per-contact state: _ContactID, settled by GetContactDetails, is the key the later
    /// fetches send, and each fetched table sits in its own field until the next fetch of the same
    /// kind replaces it.
    /// </summary>
    class DataHelper
    {
        #region Properties
        /// <summary>
        /// Set by GetSmartPadDetails together with _DtSmartPad: true only when the last SmartPad
        /// fetch returned rows.
        /// </summary>
        bool _HassmartpadEntries;
        /// <summary>
        /// Set by GetPendingcaselist; false when no cases came back, including a non-advisor with
        /// no policies.
        /// </summary>
        bool _HasPendingcaseData;
        /// <summary>
        /// Set by GetGroupPolicieslist alongside _DtGrpPolicies.
        /// </summary>
        bool _HasGrpPolicyData;
        /// <summary>
        /// Set by GetDocumentList; true only when Image rows came back.
        /// </summary>
        bool _HasDocuments;
        /// <summary>
        /// Backs HasContactBenefits; GetContactBenefits sets it from the row count of the benefit
        /// table.
        /// </summary>
        bool _Benefits;
        /// <summary>
        /// Set by GetAccntDetails alongside _DtAccnt.
        /// </summary>
        bool _HasAccnt;
        /// <summary>
        /// Set by GetOpportunity alongside _DtOpportunity.
        /// </summary>
        bool _HasOpportunity;
        /// <summary>
        /// Set by GetActivityLog alongside _DtActlog and the participant and user-profile tables.
        /// </summary>
        bool _HasActLog;
        /// <summary>
        /// Set by GetProduction alongside _DtAdvProd.
        /// </summary>
        bool _HasAdvProdData;
        /// <summary>
        /// Backing field for IsAdvisor. GetContactFromEmail writes it directly, which does not
        /// raise AdvisorSetEvent; the other writers in this class go through the property.
        /// </summary>
        bool m_IsAdvisor = false;
        /// <summary>
        /// Picks the lookup GetContactDetails uses when no ID is cached: e-mail lookup when true,
        /// field search when false. It also stops GetContactDetails from writing the shared e-mail
        /// map while in mail view.
        /// </summary>
        bool _IsMailView = false;
        bool _HasLetterLog;
        /// <summary>
        /// Window handle passed to Util.GetIconForFileType when document icons are built in
        /// GetMimeType; it stays 0 until the Handle setter runs.
        /// </summary>
        int _Handle;
        /// <summary>
        /// Set true when the e-mail lookup returned more than one contact, in which case the
        /// candidates are in _DtMultipleContacts and no ID is chosen.
        /// </summary>
        bool _HasMultipleContacts = false;
        /// <summary>
        /// Starts from GetContactID: true when first name, last name and birth date are all empty.
        /// It is then recomputed from the server's ContactType ("2" means business) when a contact
        /// is matched by count or by first name. GetRelations and GetGroupPolicieslist read it to
        /// choose their requests.
        /// </summary>
        bool _IsBusinessContact = false;
        /// <summary>
        /// Contact ID settled by GetContactDetails. Once set, later GetContactDetails calls on this
        /// instance reuse it unless the ContactInfo carries its own ID, and most fetches send it as
        /// their first argument.
        /// </summary>
        private string _ContactID = string.Empty;
        /// <summary>
        /// Each table holds the last successful fetch of its kind; an empty result is stored as
        /// null rather than as an empty table, so null checks and the Has* flags agree.
        /// </summary>
        DataTable _DtSmartPad;
        DataTable _DtDocuments;
        DataTable _DtContactbenefit;
        DataTable _DtAccnt;
        DataTable _DtActlog;
        DataTable _DtOpportunity;
        DataTable _DtPendingcase;
        DataTable _DtGrpPolicies;
        DataTable _DtAgntLicense;
        DataTable _DtAgntcontract;
        DataTable _DtAdvProd;
        DataTable _DtLetterContact;
        DataTable _DtPosition;
        /// <summary>
        /// Interest-party rows, with Contact rows merged in, from the last non-advisor pending-case
        /// or group-policy fetch; fetches that take another path do not clear it.
        /// </summary>
        DataTable _DtInterestParty;
        /// <summary>
        /// Candidate contacts read by DataSet.ReadXml from an e-mail lookup that matched more than
        /// one Contact element.
        /// </summary>
        DataTable _DtMultipleContacts;
        DataTable _DtPresaleActivities;
        /// <summary>
        /// Participant and UserProfile tables taken from the same response dataset as the activity
        /// log, and cleared with it on an empty result.
        /// </summary>
        DataTable _DtActivityParticipants;
        DataTable _DtUserProfile;
        
        /// <summary>
        /// Lists of anonymous objects built by GetRelations (FullName plus a relation-type or role
        /// description); they are typed as object because the element type is anonymous, and null
        /// stands for no entries.
        /// </summary>
        object _RelationsList;
        object _BusinessRelationsList;
        /// <summary>
        /// Sum of the parseable value cells of the last position fetch; reset to 0 before each
        /// GetPosition request and on an empty result.
        /// </summary>
        double _TotalPositionValue;

        TimeZoneInfo Timezoneinfo = TimeZoneInfo.Local;
        #endregion

        #region Constructor
        #endregion

        #region Public Properties
        /// <summary>
        /// Write-only; the value is read only when document icons are built.
        /// </summary>
        public int Handle
        {
            set { _Handle = value; }
        }
        /// <summary>
        /// Raised with no arguments each time IsAdvisor is assigned through the property, even when
        /// the value does not change; handlers read IsAdvisor themselves.
        /// </summary>
        internal event AdvisorSetDelegate AdvisorSetEvent;

        internal delegate void AdvisorSetDelegate();
        
        /// <summary>
        /// Assigning through this property raises AdvisorSetEvent; GetContactDetails assigns it on
        /// every successful resolve, so handlers run at least once per resolved contact.
        /// </summary>
        public bool IsAdvisor
        {
            get { return m_IsAdvisor; }
            set 
            { 
                m_IsAdvisor = value;
                //internal event will be raised whenever IsAdvisor is set
                if (AdvisorSetEvent != null)
                {
                    AdvisorSetEvent();
                }
            }
        }
        #endregion

        /// <summary>
        /// SIManager singleton: sends the requests, logs exceptions, and holds the shared e-mail,
        /// name and advisor caches this class reads and writes.
        /// </summary>
        private SIManager _SIManager = SIManager.Instance;
        /// <summary>
        /// One request descriptor reused by the table fetches. Each Get* method overwrites the
        /// fields it needs and calls Reset after taking the result, so two fetches running at once
        /// on one instance would share it.
        /// </summary>
        private RequestInfo _oRequestInfo = new RequestInfo();
        public DataHelper() { }
        #region Deconstructor
        /// <summary>
        /// Finalizer that drops the references to the tables listed below.
        /// </summary>
        ~DataHelper()
        {
            _DtSmartPad = null;
            _DtDocuments = null;
            _DtContactbenefit = null;
            _DtAccnt = null;
            _DtActlog = null;
            _DtOpportunity = null;
            _DtPendingcase = null;
            _DtAgntLicense = null;
            _DtAgntcontract = null;
            _DtAdvProd = null;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Flag to determine in which view the spointplugin loaded.
        /// </summary>
        public bool IsMailView
        {
            set { this._IsMailView = value; }
            get { return this._IsMailView; }
        }

        /// <summary>
        /// Candidate table from the last ambiguous e-mail lookup; a later single match does not
        /// clear it, so read it only when HasMultipleContacts is true.
        /// </summary>
        internal DataTable MultipleContactsTable
        {
            get
            {
                return this._DtMultipleContacts;
            }
        }

        /// <summary>
        /// Set true by a multi-match e-mail lookup and false by a single match; a lookup that finds
        /// nothing, or a cache hit, leaves it as it was.
        /// </summary>
        internal bool HasMultipleContacts
        {
            get
            {
                return this._HasMultipleContacts;
            }
        }
        /// <summary>
        /// Resolves the contact ID for oContactInfo and loads its personal-info XML into
        /// oContactInfo.PersonalInfoXdoc. Precedence, from lowest to highest: the ID cached in
        /// _ContactID (or the SIManager e-mail map when nothing is cached), then
        /// oContactInfo.ContactID. The server is queried only when all of these are empty. The
        /// method does nothing unless SIManager is initialized, and errors are logged.
        /// </summary>
        public void GetContactDetails(ContactInfo oContactInfo)
        {
            string ContactID = string.Empty;
            try
            {
                if (_SIManager.IsSOInitialized)
                {
                    _SIManager.CheckSettingLoaded();

                    //if _contactid is already retrieved return contactid from there
                    //if _contactid is not retrieved for selected email then look in _ContactEmail map and assign it to _Contactid.
                   

                    if (String.IsNullOrEmpty(_ContactID))
                    {
                        // The e-mail map is consulted only while nothing is cached on this
                        // instance; a cached _ContactID takes priority over it.
                        if (CheckContactEmailMap(oContactInfo))
                        {
                            ContactID = (string)SIManager.Instance.ContactEmailMap[oContactInfo.EmailAddress];
                        }
                    }
                    else
                    {
                        ContactID = _ContactID;
                    }


                    // if contact already found will return
                    if (!String.IsNullOrEmpty(oContactInfo.ContactID))
                    {
                        // An ID already present on the ContactInfo overrides both cached sources.
                        ContactID = oContactInfo.ContactID;
                    }
                    // if contact is already not found , get contact from requied cases.
                    if (String.IsNullOrEmpty(ContactID))
                    {
                        // In mail view the contact is resolved by e-mail address alone through
                        // GetContactFromEmail; otherwise GetContactID searches with name, phones,
                        // birth date, addresses and e-mail addresses.
                        if (IsMailView)
                        {
                            ContactID = GetContactFromEmail(oContactInfo);
                        }
                        else
                        {
                            ContactID = GetContactID(oContactInfo);
                        }

                    }
                    // after found Contact id  from above cases cache the map

                    if (!String.IsNullOrEmpty(ContactID))
                    {
                        // Caches the resolved ID on this instance, so later calls without an
                        // explicit ContactID return it without another lookup.
                        _ContactID = ContactID;
                        // The e-mail map is written only outside mail view and only when the
                        // contact has an address; an existing entry is overwritten and a missing
                        // one is added.
                        if (!IsMailView && !String.IsNullOrEmpty(oContactInfo.EmailAddress))
                        {
                            if (CheckContactEmailMap(oContactInfo))
                            {
                                SIManager.Instance.ContactEmailMap[oContactInfo.EmailAddress] = ContactID;
                            }
                            else
                            {
                                SIManager.Instance.ContactEmailMap.Add(oContactInfo.EmailAddress, ContactID);
                            }
                        }

                        // The cached full name comes from ContactNameMap, which
                        // GetContactFromEmail fills; an ID found another way keeps the name
                        // already on oContactInfo.
                        if (SIManager.Instance.ContactNameMap.ContainsKey(ContactID))
                        { 
                            oContactInfo.FullName = SIManager.Instance.ContactNameMap[ContactID];
                        }

                        // Advisor status is recomputed from the shared AdvisorList on every
                        // resolve. GetContactID and GetContactFromEmail add advisors to that list,
                        // so their finding is carried into the property here and the event is
                        // raised.
                        if (_SIManager.AdvisorList.Contains(ContactID))
                            IsAdvisor = true;
                        else
                            IsAdvisor = false;

                        // The personal-info template is loaded as XML so that a node can be
                        // removed before it is turned back into a format string.
                        XDocument xmlDoc = XDocument.Parse(_SIManager.GetRequestxml(Constants.ContactPersonalInfo).InnerXml);

                        // When SpouseName is not exposed for Person, its element is taken out of
                        // the request template.
                        if (!_SIManager.IsColumnExposed("Person", "SpouseName"))
                        {
                            XElement SpouseNameXElement = xmlDoc.Descendants("SpouseName").FirstOrDefault();
                            SpouseNameXElement.Remove();
                        }
                        // After ReadXdocument the template is a format string whose {0} receives
                        // the contact ID; the raw response text is parsed into PersonalInfoXdoc.
                        string strDOC = _SIManager.SendFile(string.Format(Util.ReadXdocument(xmlDoc), ContactID));
                        oContactInfo.PersonalInfoXdoc = XDocument.Parse(strDOC);
                    }
                }


            }
            catch (Exception e)
            {
                // Any failure, including a response that is not XML, is logged, and oContactInfo
                // keeps whatever was set before the failure.
                _SIManager.LogException(e);
            }
        }

        /// <summary>
        /// To get smartpaddetails to datatable (SmartpadDatable)
        /// While Calling pass smartpad type and date range to refine.
        /// </summary>
        /// <param name="oContactInfo"></param>
        /// <param name="oFromDate"></param>
        /// <param name="smartPadType"></param>
        /// <param name="oToDate"></param>
        /// <param name="PageSize"></param>
        public void GetSmartPadDetails(ContactInfo oContactInfo, DateTime oFromDate,string smartPadType, DateTime oToDate, string PageSize)
        {
            string types = string.Empty;
            try
            {
                if (_SIManager.IsSOInitialized)
                {
                    _SIManager.CheckSettingLoaded();
                    // Needs a resolved contact; without one the method returns and leaves the
                    // previous SmartPad table and flag in place.
                    if (!String.IsNullOrEmpty(_ContactID))
                    {
                        // "-1" and empty both mean all types, so the type expression stays empty.
                        // Otherwise the mapped values become an 'in' expression: values a and b
                        // give <expr prop='SmartPadType' op='in'><v>a</v><v>b</v></expr>.
                        if (smartPadType != "-1" && !string.IsNullOrEmpty(smartPadType))
                        {
                            List<string> typeValues = Constants.SmartPadTypesMapping[smartPadType];
                            types = "<expr prop='SmartPadType' op='in'>";

                            foreach (string value in typeValues)
                            {
                                types += "<v>" + value + "</v>";
                            }
                            types = types + "</expr>";
                        }
                        string stDate = string.Empty;
                        string endDate = string.Empty;

                        // With date searching on, both bounds are converted to UTC in the database
                        // date format. The end bound is moved one day past oToDate and compared
                        // with 'le', so entries made during the To day are included: a To date of
                        // day D at midnight gives D+1 at midnight local time, expressed in UTC.
                        if (_SIManager.SearchByDateRange)
                        {
                            stDate = string.Format("{0:" + Constants.UTCDBDateFormat + "}", oFromDate.ToUniversalTime());
                            endDate = string.Format("{0:" + Constants.UTCDBDateFormat + "}", oToDate.ToUniversalTime().AddDays(1));
                            stDate = _SIManager.GetSIExpr("Date", stDate, "ge");
                            endDate = _SIManager.GetSIExpr("Date", endDate, "le");                        
                        }
                        else
                        {
                            // Without a date range both date expressions stay empty and
                            // SkipMoreRecords is set on the shared request instead.
                            _oRequestInfo.SkipMoreRecords = true;
                        } 
                        // These fill the SmartpadSearch request in order: contact ID, start
                        // expression, end expression, type expression and page size. An empty
                        // PageSize falls back to Constants.PageSize.
                        object[] oContactDetails = new object[] { ContactID, stDate, endDate, types, 
                            String.IsNullOrEmpty(PageSize) ? Constants.PageSize : PageSize };
                        _oRequestInfo.Request = Constants.SmartpadSearch;
                        _oRequestInfo.Args = oContactDetails;
                        _oRequestInfo.TableName = "SmartPad";
                        _oRequestInfo.HeaderTextNode = Constants.SMARTPAD + "/";
                        _oRequestInfo.DeleteID = false;
                        _oRequestInfo.IsDatasetNeeded = false;

                        //If isDolAdviceNotes column is not exposed under OLC options, then remove that node from getting fetched from key.
                        if (!_SIManager.IsColumnExposed("SmartPad", "SmartPadIsDolAdvice"))
                        {
                            _oRequestInfo.NodeToRemove = "SmartPadDolAdviceNotes";
                        }

                        Util.GetDataFromResponse(_oRequestInfo);
                        _DtSmartPad = _oRequestInfo.dt;

                        try
                        {
                            // An empty or missing result is stored as null with the flag false, so
                            // callers test HasSmartPadEntries before using the table.
                            if (_DtSmartPad != null && _DtSmartPad.Rows.Count > 0)
                            {
                                // Sorting the DefaultView and calling ToTable yields a new table
                                // whose rows are in newest-first date order; the extra columns are
                                // added to that copy.
                                _DtSmartPad.DefaultView.Sort = ResourceHelper.COL_SP_DATE + " desc";
                                _DtSmartPad = _DtSmartPad.DefaultView.ToTable();
                                // HTMLNotes and the time column start empty and are filled per row
                                // by FormatColumns from the notes and the converted date; the time
                                // column is moved to index 1 of the column order.
                                DataColumn htmlNotesColumn = new DataColumn("HTMLNotes", Type.GetType("System.String"));
                                DataColumn TimeColumn = new DataColumn(ResourceHelper.COL_SP_TIME, Type.GetType("System.DateTime"));
                                _DtSmartPad.Columns.Add(htmlNotesColumn);
                                _DtSmartPad.Columns.Add(TimeColumn);
                                _DtSmartPad.Columns[ResourceHelper.COL_SP_TIME].SetOrdinal(1);
                                // FormatColumns has to run after both new columns exist, because
                                // its SmartPad case writes them for every row.
                                FormatColumns(ref _DtSmartPad, "SmartPad");
                                // Each PopulateUserNames call returns the table that replaces the
                                // field, so the created-by pass works on the output of the
                                // modified-by pass.
                                _DtSmartPad = Util.PopulateUserNames(_DtSmartPad, ResourceHelper.COL_SP_MODIFIEDBY);
                                _DtSmartPad = Util.PopulateUserNames(_DtSmartPad, ResourceHelper.COL_SP_CREATEDBY);

                                _HassmartpadEntries = true;
                            }
                            else
                            {
                                _HassmartpadEntries = false;
                                _DtSmartPad = null;
                            }
                            // Reset runs only after the result table has been taken from
                            // _oRequestInfo.dt.
                            _oRequestInfo.Reset();
                        }
                        catch (Exception ex)
                        {
                            // Errors in the post-processing are logged here, separately from
                            // request errors, which the outer catch logs.
                            _SIManager.LogException(ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _SIManager.LogException(ex);
            }
        }

        /// <summary>
        /// Builds a contact-matching request from the Outlook contact's first name, last name (or
        /// company name), phones, birth date, addresses and e-mails, sends it, and picks a contact
        /// ID from the reply. A single match is taken as is. With several matches, a business takes
        /// the first one and a person takes the first whose FirstName or Greeting equals the
        /// Outlook first name, ignoring case. Returns empty when nothing matches or on any error,
        /// and records advisor status and contact type as side effects.
        /// </summary>
        internal string GetContactID(ContactInfo oContactInfo)
        {
            string Contactid = string.Empty;
            string ClientID = string.Empty;
            string ServiceDocument = string.Empty;

            string lastname = oContactInfo.LastName;
            DataSet oDset = new DataSet();

            XDocument xRequestDoc;
            XDocument xResDoc;

            List<string> lstNonRequiredUIFields = new List<string>();
            try
            {
                // Dashes are stripped and both numbers trimmed, and the results are written back
                // into oContactInfo; a null phone throws here and ends in the catch with an empty
                // result.
                if (oContactInfo.BusinessPhone.Contains('-'))
                {
                    oContactInfo.BusinessPhone = oContactInfo.BusinessPhone.Replace("-", "");
                }
                if (oContactInfo.HomePhone.Contains('-'))
                {
                    oContactInfo.HomePhone = oContactInfo.HomePhone.Replace("-", "");
                }
                oContactInfo.BusinessPhone = oContactInfo.BusinessPhone.Trim();
                oContactInfo.HomePhone = oContactInfo.HomePhone.Trim();

                // If either phone is empty, Phone and Phones are added to the list that goes to
                // Util.RemoveEmptyNodes with the built request.
                if (String.IsNullOrEmpty(oContactInfo.BusinessPhone) || String.IsNullOrEmpty(oContactInfo.HomePhone))
                {
                    lstNonRequiredUIFields.Add("Phone");
                    lstNonRequiredUIFields.Add("Phones");
                }

                // With no first name, last name or birth date, the Outlook item is treated as a
                // business: the company name goes into the last-name slot, and _IsBusinessContact
                // is set, which later decides how several matches are resolved.
                if (String.IsNullOrEmpty(oContactInfo.FirstName) && String.IsNullOrEmpty(oContactInfo.LastName) && String.IsNullOrEmpty(oContactInfo.Dob))
                {
                    lastname = oContactInfo.CompanyName;
                    _IsBusinessContact = true;
                }

                // Each Outlook address that has a first line becomes one Address element with
                // optional city, state, country and postal parts. The unprefixed address
                // (preferred when the mailing address is olHome) gets type 1, the business address
                // 2 and the other address 7. The one matching Outlook's mailing address gets
                // Preferred 1.
                XElement xAddresses = new XElement("Addresses", string.Empty);
                if (!String.IsNullOrEmpty(oContactInfo.Address_Line1))
                {

                    XElement xAddress = new XElement("Address", string.Empty);
                    xAddress.Add(new XElement(Contact.AddressType, "1"));
                    xAddress.Add(new XElement(Contact.AddressLine1, oContactInfo.Address_Line1));
                    if (!String.IsNullOrEmpty(oContactInfo.Address_City))
                    {
                        xAddress.Add(new XElement(Contact.AddressCity, oContactInfo.Address_City));
                    }
                    if (!String.IsNullOrEmpty(oContactInfo.Address_State))
                    {
                        xAddress.Add(new XElement(Contact.AddressState, oContactInfo.Address_State));
                    }
                    if (!String.IsNullOrEmpty(oContactInfo.Address_Country))
                    {
                        xAddress.Add(new XElement(Contact.AddressCountry, oContactInfo.Address_Country));
                    }
                    if (!String.IsNullOrEmpty(oContactInfo.Address_Postal))
                    {
                        xAddress.Add(new XElement(Contact.AddressPostal, oContactInfo.Address_Postal));
                    }
                    if (oContactInfo.oPreferredAddress == Microsoft.Office.Interop.Outlook.OlMailingAddress.olHome)
                    {
                        xAddress.Add(new XElement(Contact.Preferred, "1"));
                    }
                    xAddresses.Add(xAddress);
                }
                if (!String.IsNullOrEmpty(oContactInfo.BusinessAddress_Line1))
                {
                    XElement xAddress = new XElement("Address", string.Empty);
                    xAddress.Add(new XElement(Contact.AddressType, "2"));
                    xAddress.Add(new XElement(Contact.AddressLine1, oContactInfo.BusinessAddress_Line1));
                    if (!String.IsNullOrEmpty(oContactInfo.BusinessAddress_City))
                    {
                        xAddress.Add(new XElement(Contact.AddressCity, oContactInfo.BusinessAddress_City));
                    }
                    if (!String.IsNullOrEmpty(oContactInfo.BusinessAddress_State))
                    {
                        xAddress.Add(new XElement(Contact.AddressState, oContactInfo.BusinessAddress_State));
                    }
                    if (!String.IsNullOrEmpty(oContactInfo.BusinessAddress_Country))
                    {
                        xAddress.Add(new XElement(Contact.AddressCountry, oContactInfo.BusinessAddress_Country));
                    }
                    if (!String.IsNullOrEmpty(oContactInfo.BusinessAddress_Postal))
                    {
                        xAddress.Add(new XElement(Contact.AddressPostal, oContactInfo.BusinessAddress_Postal));
                    }
                    if (oContactInfo.oPreferredAddress == Microsoft.Office.Interop.Outlook.OlMailingAddress.olBusiness)
                    {
                        xAddress.Add(new XElement(Contact.Preferred, "1"));
                    }
                    xAddresses.Add(xAddress);
                }
                if (!String.IsNullOrEmpty(oContactInfo.OtherAddress_Line1))
                {
                    XElement xAddress = new XElement("Address", string.Empty);
                    xAddress.Add(new XElement(Contact.AddressType, "7"));
                    xAddress.Add(new XElement(Contact.AddressLine1, oContactInfo.OtherAddress_Line1));
                    if (!String.IsNullOrEmpty(oContactInfo.OtherAddress_City))
                    {
                        xAddress.Add(new XElement(Contact.AddressCity, oContactInfo.OtherAddress_City));
                    }
                    if (!String.IsNullOrEmpty(oContactInfo.OtherAddress_State))
                    {
                        xAddress.Add(new XElement(Contact.AddressState, oContactInfo.OtherAddress_State));
                    }
                    if (!String.IsNullOrEmpty(oContactInfo.OtherAddress_Country))
                    {
                        xAddress.Add(new XElement(Contact.AddressCountry, oContactInfo.OtherAddress_Country));
                    }
                    if (!String.IsNullOrEmpty(oContactInfo.OtherAddress_Postal))
                    {
                        xAddress.Add(new XElement(Contact.AddressPostal, oContactInfo.OtherAddress_Postal));
                    }
                    if (oContactInfo.oPreferredAddress == Microsoft.Office.Interop.Outlook.OlMailingAddress.olOther)
                    {
                        xAddress.Add(new XElement(Contact.Preferred, "1"));
                    }
                    xAddresses.Add(xAddress);
                }

                // Addresses is listed as non-required when no Address element was added to it.
                if (xAddresses.DescendantNodes().Count() == 0)
                { lstNonRequiredUIFields.Add("Addresses"); }
                // Up to three e-mail addresses become WebAddress elements; when there are none,
                // WebAddresses is listed as non-required.
                XElement xWebAddresses = new XElement("WebAddresses", string.Empty);
                if (!String.IsNullOrEmpty(oContactInfo.EmailAddress))
                {
                    XElement xAddress = new XElement("WebAddress", string.Empty);
                    xAddress.Add(new XElement("Address", oContactInfo.EmailAddress));
                    xWebAddresses.Add(xAddress);
                }
                if (!String.IsNullOrEmpty(oContactInfo.EmailAddress1))
                {
                    XElement xAddress = new XElement("WebAddress", string.Empty);
                    xAddress.Add(new XElement("Address", oContactInfo.EmailAddress1));
                    xWebAddresses.Add(xAddress);
                }
                if (!String.IsNullOrEmpty(oContactInfo.EmailAddress2))
                {
                    XElement xAddress = new XElement("WebAddress", string.Empty);
                    xAddress.Add(new XElement("Address", oContactInfo.EmailAddress2));
                    xWebAddresses.Add(xAddress);
                }

                if (xWebAddresses.DescendantNodes().Count() == 0)
                { lstNonRequiredUIFields.Add("WebAddresses"); }

                string strPhone = string.Empty;
                string strCountryCode = string.Empty;
                string strAreaCode = string.Empty;
                string strExtn = string.Empty;
                // Each phone is split into number, country code, area code and extension. Business
                // phones are sent as PhoneType 2 and home phones as 1, any '+' left in the country
                // code is removed, and missing parts are left out rather than sent empty.
                XElement xPhones = new XElement("Phones", string.Empty);
                if (!String.IsNullOrEmpty(oContactInfo.BusinessPhone))
                {
                    // For "+12 (345) 678 x9" SplitPhoneNumber yields country 12, area 345, number
                    // 678 and extension 9; dashes were already removed above.
                    SplitPhoneNumber(oContactInfo.BusinessPhone, out strPhone, out strCountryCode, out strAreaCode, out strExtn);

                    XElement xPhone = new XElement("Phone", string.Empty);
                    xPhone.Add(new XElement("Number", strPhone));
                    xPhone.Add(new XElement("PhoneType", "2"));
                    if (!String.IsNullOrEmpty(strCountryCode))
                    {
                        if (strCountryCode.Contains('+'))
                        {
                            strCountryCode = strCountryCode.Replace("+", string.Empty);
                        }
                        xPhone.Add(new XElement("CountryCode", strCountryCode));
                    }
                    if (!String.IsNullOrEmpty(strAreaCode))
                    {
                        xPhone.Add(new XElement("AreaCode", strAreaCode));
                    }
                    if (!String.IsNullOrEmpty(strExtn))
                    {
                        xPhone.Add(new XElement("Extension", strExtn));
                    }
                    xPhones.Add(xPhone);
                }
                if (!String.IsNullOrEmpty(oContactInfo.HomePhone))
                {
                    SplitPhoneNumber(oContactInfo.HomePhone, out strPhone, out strCountryCode, out strAreaCode, out strExtn);

                    XElement xPhone = new XElement("Phone", string.Empty);
                    xPhone.Add(new XElement("Number", strPhone));
                    xPhone.Add(new XElement("PhoneType", "1"));
                    if (!String.IsNullOrEmpty(strCountryCode))
                    {
                        if (strCountryCode.Contains('+'))
                        {
                            strCountryCode = strCountryCode.Replace("+", string.Empty);
                        }
                        xPhone.Add(new XElement("CountryCode", strCountryCode));
                    }
                    if (!String.IsNullOrEmpty(strAreaCode))
                    {
                        xPhone.Add(new XElement("AreaCode", strAreaCode));
                    }
                    if (!String.IsNullOrEmpty(strExtn))
                    {
                        xPhone.Add(new XElement("Extension", strExtn));
                    }
                    xPhones.Add(xPhone);
                }

                // Phones is listed as non-required when neither phone produced an element.
                if (xPhones.DescendantNodes().Count() == 0)
                { lstNonRequiredUIFields.Add("Phones"); }

                // These fill the ContactRMA template: {0} first name, {1} last or company name,
                // {2} phones XML, {3} birth date, {4} addresses XML, {5} web addresses XML. Plain
                // strings are XML-escaped so characters such as & or < do not break the request
                // when it is parsed; the XElement strings are already encoded by ToString.
                object[] oContactDetails = new object[] { System.Security.SecurityElement.Escape(oContactInfo.FirstName), System.Security.SecurityElement.Escape(lastname), xPhones.ToString(), System.Security.SecurityElement.Escape(oContactInfo.Dob), xAddresses.ToString(), xWebAddresses.ToString()};

                xRequestDoc = XDocument.Parse(string.Format(_SIManager.GetRequestxml(Constants.ContactRMA).InnerXml, oContactDetails));
                // Person is listed as non-required when there is no birth date; the list is used
                // only at the next step, so this can come after the request is built.
                if (String.IsNullOrEmpty(oContactInfo.Dob))
                {
                    lstNonRequiredUIFields.Add("Person");
                }

                // The string returned by RemoveEmptyNodes is the request text that SendFile sends.
                ClientID = Util.RemoveEmptyNodes(ref xRequestDoc, lstNonRequiredUIFields, "objects");
                ServiceDocument = _SIManager.SendFile(ClientID);

                // Nothing is chosen unless the server reports an OK status; Contactid then stays
                // empty.
                if (_SIManager.IsResponseStatusOK)
                {
                    xResDoc = XDocument.Parse(ServiceDocument);

                    // A single match is accepted without comparing names. A ClientType of 7 marks
                    // an advisor, which is also added to the shared AdvisorList that
                    // GetContactDetails checks.
                    if (xResDoc.Descendants("Contact").Count() == 1)
                    {
                        GetFirstID(ref xResDoc, ref Contactid);
                        if (xResDoc.Descendants("ClientType").First().Value == "7")
                        {
                            IsAdvisor = true;
                            _SIManager.AdvisorList.Add(Contactid);
                        }
                        if (xResDoc.Descendants("ContactType").Any())
                        {
                            oContactInfo.ContactType = (xResDoc.Descendants("ContactType").First().Value);
                        }
                        // The flag is recomputed from oContactInfo.ContactType: "2" means
                        // business, and any other value clears it.
                        _IsBusinessContact = string.Equals(oContactInfo.ContactType, "2") ? true : false;
                    }
                    else if (xResDoc.Descendants("Contact").Count() > 1)
                    {
                        // For a business search the first returned contact is taken, and its
                        // ContactType is copied when the reply has one.
                        if (_IsBusinessContact)
                        {
                            GetFirstID(ref xResDoc, ref Contactid);
                            if (xResDoc.Descendants("ContactType").Any())
                            {
                                oContactInfo.ContactType = (xResDoc.Descendants("ContactType").First().Value);
                            }
                        }
                        else
                        {

                            // For a person, contacts are scanned in response order, and those
                            // without an id attribute are skipped. The first whose FirstName or
                            // Greeting equals the Outlook first name, ignoring case, wins. If none
                            // matches, Contactid stays empty.
                            foreach (XElement ContactInfo in xResDoc.Descendants("Contact"))
                            {
                                XAttribute ID = ContactInfo.Attribute("id");

                                string GreetingName = string.Empty;
                                string foundFirstName = string.Empty;
                                if (ID != null)
                                {
                                    if (ContactInfo.Descendants("Greeting").Any())
                                    {
                                        GreetingName = ContactInfo.Descendants("Greeting").First().Value;
                                    }
                                    if ((ContactInfo.Descendants("FirstName").Any()))
                                    {
                                        foundFirstName = (ContactInfo.Descendants("FirstName").First().Value);
                                    }
                                    if (string.Equals(oContactInfo.FirstName, foundFirstName, StringComparison.OrdinalIgnoreCase) || string.Equals(oContactInfo.FirstName, GreetingName, StringComparison.OrdinalIgnoreCase))
                                    {
                                        Contactid = ID.Value;
                                        // The advisor test reads the ClientType of the matched
                                        // contact.
                                        if (ContactInfo.Descendants("ClientType").Any() && ContactInfo.Descendants("ClientType").First().Value == "7")
                                        {
                                            IsAdvisor = true;
                                            _SIManager.AdvisorList.Add(Contactid);
                                        }
                                        if (ContactInfo.Descendants("ContactType").Any())
                                        {
                                            oContactInfo.ContactType = (ContactInfo.Descendants("ContactType").FirstOrDefault().Value);
                                        }
                                        _IsBusinessContact = string.Equals(oContactInfo.ContactType, "2") ? true : false;
                                        // Stops at the first match, so later contacts with the
                                        // same first name are ignored.
                                        break;
                                    }
                                }
                            }
                        }


                    }
                }
            }
            catch (Exception ex)
            {
                _SIManager.LogException(ex);
            }
            // Empty string when nothing matched, the status was not OK, or an exception was
            // logged.
            return Contactid;
        }

        /// <summary>
        /// Looks up the contact for oContactInfo.EmailAddress. A cached e-mail map entry is
        /// returned without sending a request. Otherwise the GetContactidforEmail request is sent.
        /// When the reply has more than one Contact, the candidates are stored and empty is
        /// returned. When it has one, its id, FullName and ContactType are copied onto oContactInfo
        /// and the name is cached.
        /// </summary>
        internal string GetContactFromEmail(ContactInfo oContactInfo)
        {
            string Contactid = string.Empty;
            string LastName = string.Empty;
            string ContactType = string.Empty;
            XDocument xDoc;
            XmlNode xmlReqNode;
            try
            {
                xmlReqNode = SIManager.Instance.GetRequestxml(Constants.GetContactidforEmail);
                if (!CheckContactEmailMap(oContactInfo))
                {
                    // The address is XML-escaped before it goes into the template's {0}.
                    string input = string.Format(xmlReqNode.InnerXml, System.Security.SecurityElement.Escape(oContactInfo.EmailAddress));
                    string response = SIManager.Instance.SendFile(input);
                    xDoc = XDocument.Parse(response);

                    // More than one Contact in the reply counts as ambiguous: DataSet.ReadXml
                    // loads the whole response, its Contact table is kept as the candidate list,
                    // and no ID is chosen or cached.
                    if (xDoc.Descendants().Elements("Contact").Count() > 1)
                    {
                        try
                        {
                            DataSet ds = new DataSet();
                            TextReader txtReader = new StringReader(response);
                            ds.ReadXml(txtReader);

                            _HasMultipleContacts = true;
                            _DtMultipleContacts = ds.Tables["Contact"];
                        }
                        catch (Exception ex)
                        {
                            SIManager.Instance.LogException(ex);
                        }
                        // Returns empty even if loading the candidates failed, in which case
                        // _HasMultipleContacts keeps its old value.
                        return string.Empty;
                    }

                    XElement xeContactNode = xDoc.Descendants().Elements("Contact").FirstOrDefault();
                    // The id attribute is dereferenced, so a Contact without one throws and the
                    // method logs and returns empty.
                    if (xeContactNode != null && !string.IsNullOrEmpty(xeContactNode.Attribute("id").Value))
                    {
                        Contactid = xeContactNode.Attribute("id").Value;
                        oContactInfo.ContactID = Contactid;

                        // FullName goes onto oContactInfo and, below, into ContactNameMap as the
                        // cached name for this ID.
                        if (xeContactNode.Descendants("FullName").FirstOrDefault() != null)
                        {
                            LastName = xeContactNode.Descendants("FullName").FirstOrDefault().Value;
                            oContactInfo.FullName = LastName;
                        }

                        // ClientTypeText and ContactType are read from the first occurrence
                        // anywhere in the reply, which here holds a single Contact.
                        if (xDoc.Descendants("ClientTypeText").FirstOrDefault() != null)
                            ContactType = xDoc.Descendants("ClientTypeText").FirstOrDefault().Value;

                        if (xDoc.Descendants("ContactType").FirstOrDefault() != null)
                            oContactInfo.ContactType = xDoc.Descendants("ContactType").FirstOrDefault().Value;

                        _HasMultipleContacts = false;
                    }
                    if (!string.IsNullOrEmpty(Contactid))
                    {
                        // The name map keeps the first name cached for an ID; later lookups do not
                        // overwrite it.
                        if (!SIManager.Instance.ContactNameMap.ContainsKey(Contactid))
                        {
                            SIManager.Instance.ContactNameMap.Add(Contactid, LastName);
                        }

                        //Should be Advisor Only
                        if (ContactType == "Advisor/Agency")
                        {
                            // An "Advisor/Agency" client type sets the backing field directly, so
                            // AdvisorSetEvent is not raised here. GetContactDetails then finds the
                            // ID in AdvisorList and assigns the property.
                            m_IsAdvisor = true;
                            _SIManager.AdvisorList.Add(Contactid);
                        }
                    }
                }
                else
                {
                    // Cache hit: the stored ID is returned as is, and oContactInfo is not touched.
                    Contactid = (string)SIManager.Instance.ContactEmailMap[oContactInfo.EmailAddress];
                }

            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
            return Contactid;
        }

        /// <summary>
        /// Reports whether the shared e-mail map has an entry for the contact's address; an
        /// exception from the lookup is logged and reported as false.
        /// </summary>
        private bool CheckContactEmailMap(ContactInfo oContactInfo)
        {
            bool blnCheck = false;
            try
            {
                if (SIManager.Instance.ContactEmailMap.ContainsKey(oContactInfo.EmailAddress))
                {
                    blnCheck = true;
                }
            }
            catch (Exception ex)
            {
                _SIManager.LogException(ex);
            }
            return blnCheck;
        }


        


        /// <summary>
        /// Copies the id attribute of the first Contact element in document order into ContactID;
        /// the ref argument is left unchanged when there is no Contact or the Contact has no id.
        /// </summary>
        private void GetFirstID(ref XDocument xDoc, ref string ContactID)
        {
            try
            {
                XElement xlcContactNode = xDoc.Descendants("Contact").FirstOrDefault();
                if (xlcContactNode != null)
                {
                    XAttribute xaFirstContactAttribute = xlcContactNode.Attribute("id");
                    if (xaFirstContactAttribute != null)
                        ContactID = xaFirstContactAttribute.Value;
                }
            }
            catch (Exception ex)
            {
                _SIManager.LogException(ex);
            }
        }

        #endregion


        #region Properties
        public bool HasSmartPadEntries
        {
            get { return this._HassmartpadEntries; }
        }

        public string ContactID
        {
            get { return this._ContactID; }
        }
        /// <summary>
        /// Null when the last SmartPad fetch found no rows.
        /// </summary>
        public DataTable GetSmartPadDatatable
        {
            get { return this._DtSmartPad; }

        }
        #endregion

        #region PendingCase

        /// <summary>
        /// Loads pending cases for the contact into _DtPendingcase. Advisors get one
        /// PolicyList_Advisor request filtered by holding type. Other contacts first get their
        /// policy IDs through Util.GetPolicyIDList and then one PendingCaseList request for those
        /// IDs, which also fills _DtInterestParty. Rows are then sorted newest-modified first,
        /// given case-manager e-mails and formatted.
        /// </summary>
        public void GetPendingcaselist(string HoldingType)
        {
            if (!string.IsNullOrEmpty(_ContactID))
            {
                // An empty PolicyUIPreference list stops the method before any request, and the
                // previous table and flag stay as they were.
                if (_SIManager.PolicyUIPreference.Count() == 0)
                {
                    return;
                }

                // Without the PCM licence, the PendingCase node is set as the node to remove on
                // both request paths.
                bool blnPCMstatus = _SIManager.LicenseInfo.HasPCM;
                try
                {
                    if (IsAdvisor)
                    {
                        List<string> TablestoMerge = new List<string>();
                        TablestoMerge.Add("Contact");
                        // A given holding type gives an 'eq' expression; an empty one gives an
                        // 'in' over all preferred types, so preferences 1 and 3 become
                        // GetSIExpr("Policy.HoldingType", "1,3", "in").
                        if (!string.IsNullOrEmpty(HoldingType))
                        {
                            HoldingType = _SIManager.GetSIExpr("Policy.HoldingType", HoldingType, "eq");
                        }
                        else
                        {
                            HoldingType = _SIManager.GetSIExpr("Policy.HoldingType", string.Join(",", _SIManager.PolicyUIPreference), "in");
                        }
                        _oRequestInfo.Request = Constants.PolicyList_Advisor;
                        _oRequestInfo.Args = new object[] { _ContactID, HoldingType};
                        _oRequestInfo.TableName = "Policy";
                        _oRequestInfo.HeaderTextNode = Constants.PENDINGCASE + "/";
                        _oRequestInfo.DeleteID = false;
                        _oRequestInfo.TablestoMerge = TablestoMerge;
                        _oRequestInfo.IsDatasetNeeded = true;
                        if(!blnPCMstatus)
                        {
                            _oRequestInfo.NodeToRemove = "PendingCase";
                        }

                        Util.GetDataFromResponse(_oRequestInfo);
                        _DtPendingcase = _oRequestInfo.dt;
                    }
                    else
                    {
                        // Cleared first so that a contact with no policies ends with a null table
                        // and the flag false.
                        _DtPendingcase = null;
                        List<string> lPolicies = null;
                        Util.GetPolicyIDList(_ContactID, out lPolicies, HoldingType);
                        string policyids = "";

                        // Each policy ID is reduced with GetSubStrByIndex(p, ".", -1), as image
                        // IDs are in OpenDocuments, and wrapped in a <v> element for the request's
                        // value list.
                        if (lPolicies.Count > 0)
                        {
                            foreach (string p in lPolicies)
                            {
                                policyids += "<v>" + Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetSubStrByIndex(p, ".", -1) + "</v>";
                            }

                            _oRequestInfo.Request = Constants.PendingCaseList;
                            _oRequestInfo.Args = new object[] { policyids};
                            _oRequestInfo.TableName = "Policy";
                            _oRequestInfo.HeaderTextNode = Constants.PENDINGCASE + "/";
                            _oRequestInfo.DeleteID = false;
                            _oRequestInfo.IsDatasetNeeded = true;
                            if (!blnPCMstatus)
                            {
                                _oRequestInfo.NodeToRemove = "PendingCase";
                            }
                            Util.GetDataFromResponse(_oRequestInfo);
                            _DtPendingcase = _oRequestInfo.dt;
                            // Contact rows are merged into the response's InterestParty table, and
                            // that table is kept for GetInterstPartytable.
                            _oRequestInfo.ResponseDataset.Tables["InterestParty"].Merge(_oRequestInfo.ResponseDataset.Tables["Contact"]);
                            _DtInterestParty = _oRequestInfo.ResponseDataset.Tables["InterestParty"];
                        }
                    }

                    if (_DtPendingcase != null && _DtPendingcase.Rows.Count > 0)
                    {
                        // Sorted and copied with ToTable before the e-mail column is added, so the
                        // row indexes below follow the sorted order.
                        _DtPendingcase.DefaultView.Sort = ResourceHelper.COL_SP_MODIFIEDON + " desc";
                        _DtPendingcase = _DtPendingcase.DefaultView.ToTable();
                        //Get EMail ID of Case Managers
                        if (_oRequestInfo.ResponseDataset.Tables["UserProfile"] != null && _oRequestInfo.ResponseDataset.Tables["UserProfile"].Rows.Count > 0)
                        {
                            // For each case row, CaseMgrEmail comes from the first UserProfile
                            // row, with AgencyRep rows merged in, whose PendingCase_Id equals the
                            // row's Policy_Id; rows without a match keep it empty. The merge
                            // changes the response table in place.
                            DataColumn cm_Email = new DataColumn("CaseMgrEmail", Type.GetType("System.String"));
                            _DtPendingcase.Columns.Add(cm_Email);

                            DataTable dtUserProfile = _oRequestInfo.ResponseDataset.Tables["UserProfile"];
                            dtUserProfile.Merge(_oRequestInfo.ResponseDataset.Tables["AgencyRep"]);
                            for (int i = 0; i < _DtPendingcase.Rows.Count; i++)
                            {
                                string strPolicy_ID = Convert.ToString(_DtPendingcase.Rows[i]["Policy_Id"]);
                                DataRow[] dr = dtUserProfile.Select("PendingCase_Id=" + strPolicy_ID);
                                if (dr.Count() > 0)
                                {
                                    if (dr[0]["EMail"] != null)
                                        _DtPendingcase.Rows[i]["CaseMgrEmail"] = Convert.ToString(dr[0]["EMail"]);
                                }
                            }
                        }
                        // FormatColumns runs after sorting, so converting to local time does not
                        // change the row order.
                        FormatColumns(ref _DtPendingcase, "Policy");
                        _HasPendingcaseData = true;
                    }
                    else
                    {
                        _HasPendingcaseData = false;
                        _DtPendingcase = null;
                    }
                    _oRequestInfo.Reset();
                }
                catch (Exception ex)
                {
                    _SIManager.LogException(ex);
                }

            }
        }

        public bool HasPendingcaseData
        {
            get { return this._HasPendingcaseData; }
        }

        /// <summary>
        /// Interest-party table from the last non-advisor pending-case or group-policy fetch.
        /// </summary>
        public DataTable GetInterstPartytable
        {
            get { return this._DtInterestParty; }
        }

        public DataTable GetPendingCaseDatatable
        {
            get { return this._DtPendingcase; }
        }
        #endregion

        #region Documents
        /// <summary>
        /// Loads the contact's documents (Image rows) into _DtDocuments, optionally limited to a
        /// CreatedOn range. The rows are sorted newest first and given an Icon column plus readable
        /// type, category and creator values.
        /// </summary>
        public void GetDocumentList(DateTime oFromDate, DateTime oToDate, string PageSize)
        {
            if (!string.IsNullOrEmpty(_ContactID))
            {
                try
                {
                    string stDate = string.Empty;
                    string endDate = string.Empty;

                    _oRequestInfo.Request = Constants.DocumentList;

                    // Same bounds as the SmartPad search, but on CreatedOn and built from the
                    // Expr_GreaterorEqual and Expr_LessorEqual templates; the end bound is the day
                    // after oToDate, in UTC.
                    if (_SIManager.SearchByDateRange)
                    {
                        stDate = string.Format("{0:" + Constants.UTCDBDateFormat + "}", oFromDate.ToUniversalTime());
                        endDate = string.Format("{0:" + Constants.UTCDBDateFormat + "}", oToDate.ToUniversalTime().AddDays(1));
                        stDate = string.Format(Constants.Expr_GreaterorEqual, "CreatedOn", stDate);
                        endDate = string.Format(Constants.Expr_LessorEqual, "CreatedOn", endDate);
                        
                    }
                    else
                    {
                        _oRequestInfo.SkipMoreRecords = true;
                    } 
                    // Order: contact ID, start expression, end expression and page size, which is
                    // Constants.PageSize when empty.
                    _oRequestInfo.Args = new object[] { _ContactID, stDate, endDate,
                            string.IsNullOrEmpty(PageSize) ? Constants.PageSize : PageSize };
                    _oRequestInfo.TableName = "Image";
                    _oRequestInfo.HeaderTextNode = Constants.DOCUMENTS + "/";
                    _oRequestInfo.DeleteID = false;
                    _oRequestInfo.IsDatasetNeeded = false;
                    Util.GetDataFromResponse(_oRequestInfo);
                    _DtDocuments = _oRequestInfo.dt;
                    if (_DtDocuments != null && _DtDocuments.Rows.Count > 0)
                    {
                        _DtDocuments.DefaultView.Sort = ResourceHelper.COL_POLICY_CREATEDON + " desc";
                        _DtDocuments = _DtDocuments.DefaultView.ToTable();
                        _HasDocuments = true;
                        // The Icon column has to exist before FormatColumns, because its Image
                        // case calls GetMimeType, which writes a bitmap for rows that have a Type
                        // value and a URL.
                        _DtDocuments.Columns.Add("Icon", typeof(System.Drawing.Bitmap));
                        FormatColumns(ref _DtDocuments, "Image");
                        // Category codes are replaced by IMAGECATEGORY lookup text, and created-by
                        // values by user names.
                        Util.GetLookupstringvalues(ref _DtDocuments, ResourceHelper.COL_DOCLIST_CATEGORY, Constants.eLookupId.IMAGECATEGORY);
                        _DtDocuments = Util.PopulateUserNames(_DtDocuments, ResourceHelper.COL_SP_CREATEDBY);
                    }
                    else
                    {
                        _HasDocuments = false;
                        _DtDocuments = null;
                    }
                    _oRequestInfo.Reset();
                }
                catch (Exception ex)
                {
                    _SIManager.LogException(ex);
                }
            }
        }

        
        public bool HasDocuments
        {
            get { return this._HasDocuments; }
        }

        public DataTable DocumentsDataTable
        {
            get { return this._DtDocuments; }
        }

        /// <summary>
        /// Opens one document in the external viewer. The row's ID cell is reduced to the bare
        /// image ID and written, with the office ID and the ProtectCommHistory setting, as
        /// attributes of an &lt;image&gt; element into Temp.xml under the temp folder. The viewer
        /// is then started with that file's quoted path, and each call overwrites the same
        /// Temp.xml.
        /// </summary>
        public void OpenDocuments(DataGridViewRow Row, string IDColumn)
        {

            try
            {
                if (Row == null)
                {
                    return;
                }
                // A row with no cells is ignored; an unknown column name or a null cell value
                // throws and is logged.
                if (Row.Cells.Count <= 0)
                {
                    return;
                }

                string imageID = Row.Cells[IDColumn].Value.ToString();
                string officeID = _SIManager.SOOfficeId;
                // imageID is in the format ImageID.XXXX
                //so have to strip it off
                imageID = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetSubStrByIndex(imageID, ".", -1);

                // The path is the user temp path, then DIR_ROOT_NAME, DIR_TEMP_NAME and Temp.xml.
                // The folder is not created here, so WriteAllText needs it to exist already.
                string fname = Path.GetTempPath() + Constants.DIR_ROOT_NAME + @"\" + Constants.DIR_TEMP_NAME + @"\" + "Temp.xml";
                String readOnlySetting = Properties.Settings.Default.ProtectCommHistory;
                System.IO.File.WriteAllText(fname, @"<image officeId='" + _SIManager.SOOfficeId + @"' imageId='" +
                                                imageID + @"' readOnly='" + readOnlySetting + @"' />");

                Process p = new System.Diagnostics.Process();
                // The quotes let a temp path containing spaces reach the viewer as a single
                // argument.
                fname = "\"" + fname + "\"";
                // The viewer path is the path registered for PROGID_OLDBINDER with the
                // SmartBinder.EXE file name replaced by SmartDocumentViewer.exe; String.Replace
                // matches case, so only that exact spelling is swapped.
                String ExePath = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetPathFromProgid(Constants.PROGID_OLDBINDER);
                ExePath = ExePath.Replace("SmartBinder.EXE", "SmartDocumentViewer.exe");
                p.StartInfo.FileName = ExePath;
                p.StartInfo.Arguments = fname;
                p.StartInfo.UseShellExecute = true;
                p.Start();
                _SIManager.LogMessage("PATH TO EXE IS " + ExePath);
            }
            catch (Exception ex)
            {
                _SIManager.LogException(ex);
            }
        }
        #endregion


        #region Benefits
        /// <summary>
        /// Sends ValidateContactBenefit with the office ID and the reduced contact ID, ignoring its
        /// reply, before fetching ContactBenefit rows for the full contact ID with DeleteID set.
        /// </summary>
        public void GetContactBenefits()
        {
            string ToDateRefineCriteria = string.Empty;

            if (!string.IsNullOrEmpty(_ContactID))
            {
                try
                {
                   
                    // {0} is the office ID and {1} the contact ID reduced by
                    // GetSubStrByIndex(_ContactID, ".", -1).
                    string request = string.Format(_SIManager.GetRequestxml(Constants.ValidateContactBenefit).InnerXml, _SIManager.SOOfficeId, Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetSubStrByIndex(_ContactID,".",-1));
                    _SIManager.SendFile(request);

                    _oRequestInfo.Request = Constants.ContactBenefit;
                    _oRequestInfo.Args = new object[] { _ContactID};
                    _oRequestInfo.TableName = "ContactBenefit";
                    _oRequestInfo.HeaderTextNode = Constants.ContactBenefit + "/";
                    _oRequestInfo.DeleteID = true;
                    _oRequestInfo.IsDatasetNeeded = false;
                    Util.GetDataFromResponse(_oRequestInfo);
                    _DtContactbenefit = _oRequestInfo.dt;
                    if (_DtContactbenefit != null && _DtContactbenefit.Rows.Count > 0)
                    {
                        _Benefits = true;
                    }
                    else
                    {
                        _Benefits = false;
                        _DtContactbenefit = null;
                    }
                    _oRequestInfo.Reset();
                }
                catch (Exception ex)
                {
                    _SIManager.LogException(ex);
                }
            }
        }

        public DataTable GetContactbenefitTable
        {
            get { return this._DtContactbenefit; }
        }

        public bool HasContactBenefits
        {
            get { return this._Benefits; }
        }
        #endregion


        #region Accounts
        /// <summary>
        /// Fetches AcctMaster rows for the contact. A non-empty AccountType becomes a 'like'
        /// expression on AcctType, and an empty one is passed as an empty string in that slot of
        /// the Account request.
        /// </summary>
        public void GetAccntDetails(string AccountType)
        {
            if (!string.IsNullOrEmpty(_ContactID))
            {
                try
                {
                    if (!string.IsNullOrEmpty(AccountType))
                    {
                        AccountType = _SIManager.GetSIExpr("AcctType", AccountType, "like");
                    }

                    _oRequestInfo.Request = Constants.Account;
                    _oRequestInfo.Args = new object[] { _ContactID, AccountType};
                    _oRequestInfo.TableName = "AcctMaster";
                    _oRequestInfo.HeaderTextNode = Constants.Account + "/";
                    _oRequestInfo.DeleteID = false;
                    _oRequestInfo.IsDatasetNeeded = false;

                    Util.GetDataFromResponse(_oRequestInfo);
                    _DtAccnt = _oRequestInfo.dt;
                    if (_DtAccnt != null && _DtAccnt.Rows.Count > 0)
                    {
                        _HasAccnt = true;
                        // FormatColumns turns each open date into a local short-date string.
                        FormatColumns(ref _DtAccnt, "AcctMaster");
                    }
                    else
                    {
                        _HasAccnt = false;
                        _DtAccnt = null;
                    }
                    _oRequestInfo.Reset();
                }
                catch (Exception ex)
                {
                    _SIManager.LogException(ex);
                }
            }
        }
        public bool HasAccnt
        {
            get { return this._HasAccnt; }
        }

        public DataTable AccntDatatable
        {
            get { return this._DtAccnt; }
        }

        #endregion

        #region Opportunity

        /// <summary>
        /// Fetches opportunities and adds a column counting days since the current stage began. For
        /// each row the process type ID is replaced by its name through GetProcessName, which sends
        /// one request per row.
        /// </summary>
        public void GetOpportunity()
        {
            if (!string.IsNullOrEmpty(_ContactID))
            {
                try
                {
                    _oRequestInfo.Request = Constants.Oppotunity;
                    _oRequestInfo.Args = new object[] { _ContactID};
                    _oRequestInfo.TableName = "Opportunity";
                    _oRequestInfo.HeaderTextNode = Constants.Oppotunity + "/";
                    _oRequestInfo.DeleteID = false;
                    _oRequestInfo.IsDatasetNeeded = false;

                    Util.GetDataFromResponse(_oRequestInfo);
                    _DtOpportunity = _oRequestInfo.dt;
                    if (_DtOpportunity != null && _DtOpportunity.Rows.Count > 0)
                    {
                        // Int32 column; rows with no current-stage date keep DBNull in it.
                        DataColumn column = new DataColumn(ResourceHelper.TXT_DAYSSINCELASTSTAGE, Type.GetType("System.Int32"));
                        _DtOpportunity.Columns.Add(column);
                        foreach (DataRow dr in _DtOpportunity.Rows)
                        {
                            // An empty type ID, or a failed process lookup, leaves the process
                            // cell as an empty string.
                            dr[ResourceHelper.COL_OPPORTUNITY_PROCESS] = GetProcessName(Convert.ToString(dr[ResourceHelper.COL_OPPORTUNITY_PROCESS]));
                            if (dr[ResourceHelper.TXT_CURRSTAGEDATE] != DBNull.Value)
                            {
                                // Whole days from the stage date to now: a stage date 10 days and
                                // 3 hours ago gives 10.
                                dr[ResourceHelper.TXT_DAYSSINCELASTSTAGE] = DateTime.Now.Subtract(Convert.ToDateTime(dr[ResourceHelper.TXT_CURRSTAGEDATE])).Days;
                            }
                        }
                        // The stage date column is removed once every row's value has been turned
                        // into the day count, so it is not part of the final table.
                        _DtOpportunity.Columns.Remove(ResourceHelper.TXT_CURRSTAGEDATE);
                        _HasOpportunity = true;
                    }
                    else
                    {
                        _HasOpportunity = false;
                        _DtOpportunity = null;
                    }
                    _oRequestInfo.Reset();
                }
                catch (Exception ex)
                {
                    _SIManager.LogException(ex);
                }
            }
        }
        public bool HasOpportunity
        {
            get { return this._HasOpportunity; }
        }

        public DataTable GetOpportunityDatatable
        {
            get { return this._DtOpportunity; }
        }
        #endregion

        #region ActivityLog
        public void GetActivityLog(string ToDo, DateTime oFromDate, DateTime oToDate)
        {
            if (!string.IsNullOrEmpty(_ContactID))
            {
                try
                {
                    if (!string.IsNullOrEmpty(ToDo))
                    {
                        ToDo = _SIManager.GetSIExpr("ToDo", ToDo, "eq");
                    }

                    string stDate = string.Empty;
                    string endDate = string.Empty;
                    // From is converted to UTC and compared with 'ge'; the day after To, in UTC,
                    // is compared with 'le'.
                    stDate = string.Format("{0:" + Constants.UTCDBDateFormat + "}", oFromDate.ToUniversalTime());
                    endDate = string.Format("{0:" + Constants.UTCDBDateFormat + "}", oToDate.ToUniversalTime().AddDays(1));
                    stDate = _SIManager.GetSIExpr("Date", stDate, "ge");
                    endDate = _SIManager.GetSIExpr("Date", endDate, "le");

                    _oRequestInfo.Request = Constants.ActivityLog;
                    _oRequestInfo.Args = new object[] { _ContactID, ToDo, stDate, endDate, Constants.PageSize };
                    _oRequestInfo.TableName = "Activity";
                    _oRequestInfo.HeaderTextNode = Constants.ActivityLog + "/";
                    _oRequestInfo.DeleteID = false;
                    _oRequestInfo.IsDatasetNeeded = true;

                    Util.GetDataFromResponse(_oRequestInfo);
                    _DtActlog = _oRequestInfo.dt;
                    if (_DtActlog != null && _DtActlog.Rows.Count > 0)
                    {
                        // Sorting uses the server's start dates before FormatColumns converts them
                        // to local time, and ToTable fixes that order.
                        _DtActlog.DefaultView.Sort = ResourceHelper.COL_ACTLOG_STARTDATE + " desc";
                        _DtActlog = _DtActlog.DefaultView.ToTable();
                        _HasActLog = true;
                        DataColumn time = new DataColumn(ResourceHelper.COL_STARTTIME, Type.GetType("System.DateTime"));
                        // colActType_id keeps the raw activity type code, because FormatColumns
                        // overwrites the type column with lookup text.
                        DataColumn ActType_ID = new DataColumn("colActType_id", Type.GetType("System.String"));
                        _DtActlog.Columns.Add(ActType_ID);
                        _DtActlog.Columns.Add(time);
                        _DtActlog.Columns[ResourceHelper.COL_STARTTIME].SetOrdinal(1);
                        _DtActlog.Columns[ResourceHelper.COL_ACTLOG_STARTDATE].SetOrdinal(0);
                        FormatColumns(ref _DtActlog, "Activity");
                        // These come from the same response dataset, available because
                        // IsDatasetNeeded is true.
                        _DtActivityParticipants = _oRequestInfo.ResponseDataset.Tables["Participant"];
                        _DtUserProfile = _oRequestInfo.ResponseDataset.Tables["UserProfile"];
                    }
                    else
                    {
                        _HasActLog = false;
                        _DtActlog = null;
                        _DtActivityParticipants = null;
                        _DtUserProfile = null;
                    }
                    _oRequestInfo.Reset();
                }
                catch (Exception ex)
                {
                    _SIManager.LogException(ex);
                }
            }
        }
        public bool HasActivityLog
        {
            get { return this._HasActLog; }
        }

        public DataTable GetActLogDatatable
        {
            get { return this._DtActlog; }
        }

        public DataTable GetActivityParticipantsTable
        {
            get { return _DtActivityParticipants; }
        }

        public DataTable GetUserProfileTable
        {
            get { return _DtUserProfile; }
        }
        #endregion

        #region Agent Details
        /// <summary>
        /// Sends the AgentHierarchy request for _ContactID and returns the parsed reply in Xdoc, or
        /// null when the status is not OK. XDocument.Parse runs outside the try block, so
        /// exceptions from parsing reach the caller.
        /// </summary>
        public void GetAgentHirarchy(out XDocument Xdoc)
        {
            string response = string.Empty;
            try
            {

                string request = string.Format(SIManager.Instance.GetRequestxml(Constants.AgentHierarchy).InnerXml, _ContactID);
                response = _SIManager.SendFile(request);
            }
            catch (Exception ex)
            {
                _SIManager.LogException(ex);
            }

            if (_SIManager.IsResponseStatusOK)
            {
                Xdoc = XDocument.Parse(response);
            }
            else
            {
                Xdoc = null;
            }
        }

        /// <summary>
        /// Fetches agent licences. State and status codes become lookup text, and FormatColumns
        /// turns the &lt;br&gt;&lt;/br&gt; separators in the LOB lists into line breaks. No Has
        /// flag is kept, so callers test the table for null.
        /// </summary>
        public void GetAgentLicense()
        {
            if (!string.IsNullOrEmpty(this.ContactID))
            {
                try
                {
                    _oRequestInfo.Request = Constants.AgentLicense;
                    _oRequestInfo.Args = new object[] { _ContactID };
                    _oRequestInfo.TableName = "AgentLicense";
                    _oRequestInfo.HeaderTextNode = Constants.AgentLicense + "/";
                    _oRequestInfo.DeleteID = false;
                    _oRequestInfo.IsDatasetNeeded = false;
                    Util.GetDataFromResponse(_oRequestInfo);
                    _DtAgntLicense = _oRequestInfo.dt;
                    if (_DtAgntLicense != null && _DtAgntLicense.Rows.Count > 0)
                    {
                        Util.GetLookupstringvalues(ref _DtAgntLicense, ResourceHelper.COL_AGNTLIC_STATE, Constants.eLookupId.STATECODE);
                        Util.GetLookupstringvalues(ref _DtAgntLicense, ResourceHelper.COL_AGNTLIC_STATUS, Constants.eLookupId.LICENSESTATUS);
                        FormatColumns(ref _DtAgntLicense, "AgentLicense");
                    }
                    else
                    {
                        _DtAgntLicense = null;
                    }
                    _oRequestInfo.Reset();
                }
                catch (Exception ex)
                {
                    _SIManager.LogException(ex);
                }
            }
        }

        public DataTable GetAgentLicenseDatatable
        {
            get { return this._DtAgntLicense; }
        }

        /// <summary>
        /// Fetches advisor contracts for the agent ID formed by replacing every "Contact" in
        /// ContactID with "Agent", and runs even when that ID is empty. CarrierObj, ContractObj and
        /// ManagerObj are merged into the result, and the carrier column is moved to the first
        /// position.
        /// </summary>
        public void GetAgentContract()
        {
            try
            {
                string AgentID = this.ContactID;
                AgentID = AgentID.Replace("Contact", "Agent");
                List<string> TablestoMerge = new List<string>();
                TablestoMerge.Add("CarrierObj");
                TablestoMerge.Add("ContractObj");
                TablestoMerge.Add("ManagerObj");
                
                _oRequestInfo.Request = Constants.AgentContract;
                _oRequestInfo.Args = new object[] { AgentID };
                _oRequestInfo.TableName = "AdvContract";
                _oRequestInfo.HeaderTextNode = Constants.AgentContract + "/";
                _oRequestInfo.DeleteID = false;
                _oRequestInfo.IsDatasetNeeded = false;
                _oRequestInfo.TablestoMerge = TablestoMerge;

                Util.GetDataFromResponse(_oRequestInfo);
                _DtAgntcontract = _oRequestInfo.dt;
                if (_DtAgntcontract != null && _DtAgntcontract.Rows.Count > 0)
                {
                    _DtAgntcontract.Columns[ResourceHelper.COL_POLICY_CARRIER].SetOrdinal(0);
                }
                else
                {
                    _DtAgntcontract = null;
                }
                _oRequestInfo.Reset();
            }
            catch (Exception ex)
            {
                _SIManager.LogException(ex);
            }
        }

        public DataTable GetAgentContractDatatable
        {
            get
            {
                return this._DtAgntcontract;
            }

        }
        #endregion

        #region Advisor Production
        /// <summary>
        /// To get Productions based on LOB Selected
        /// </summary>
        public void GetProduction()
        {
            // Fetches AgentProdSummary rows for the agent form of the contact ID, in which
            // "Contact" is replaced by "Agent", with DeleteID set.
            string AdvisorLOB = string.Empty;

            if (!string.IsNullOrEmpty(_ContactID))
            {
                try
                {
                    string strContactID = _ContactID;
                    strContactID = strContactID.Replace("Contact", "Agent");
                    _oRequestInfo.Request = Constants.AdvisorProdData;
                    _oRequestInfo.Args = new object[] { strContactID};
                    _oRequestInfo.TableName = "AgentProdSummary";
                    _oRequestInfo.HeaderTextNode = Constants.AdvisorProdData + "/";
                    _oRequestInfo.DeleteID = true;
                    _oRequestInfo.IsDatasetNeeded = false;
                    Util.GetDataFromResponse(_oRequestInfo);
                    _DtAdvProd = _oRequestInfo.dt;
                    if (_DtAdvProd != null && _DtAdvProd.Rows.Count > 0)
                    {
                        _HasAdvProdData = true;
                    }
                    else
                    {
                        _HasAdvProdData = false;
                        _DtAdvProd = null;
                    }
                    _oRequestInfo.Reset();
                }
                catch (Exception ex)
                {
                    _SIManager.LogException(ex);
                }

            }
        }

        /// <summary>
        /// Returns the text of every child element of each LoboptionSetup element in the office's
        /// LobList reply, in document order; the list is empty on a non-OK status or any error.
        /// </summary>
        public List<string> GetLobOptionSetup()
        {
            List<string> lstLob = new List<string>();
            try
            {
                string strRequest = string.Format(_SIManager.GetRequestxml(Constants.LobList).InnerXml, SIManager.Instance.SOOfficeId);
                string strResponse = _SIManager.SendFile(strRequest);

                if (_SIManager.IsResponseStatusOK)
                {
                    XDocument xDoc = XDocument.Parse(strResponse);
                    foreach (XElement xLoboption in xDoc.Descendants("LoboptionSetup").Elements())
                    {
                        lstLob.Add(xLoboption.Value);
                    }
                }
            }
            catch (Exception ex)
            {
                _SIManager.LogException(ex);
            }
            return lstLob;
        }

        public DataTable GetAdvProdTable
        {
            get { return this._DtAdvProd; }
        }

        public bool HasAdvProdData
        {
            get { return this._HasAdvProdData; }
        }
        #endregion

        #region Letter Log
        /// <summary>
        /// Fetches letters sent to the contact. CreatedOn bounds are added only when date searching
        /// is on and CreatedOn is searchable in the LetterContact catalog. With date searching on
        /// but the column not searchable, no bounds are sent and SkipMoreRecords is not set.
        /// </summary>
        public void GetLetterLog(DateTime oFromDate, DateTime oToDate, string PageSize)
        {
            if (!string.IsNullOrEmpty(_ContactID))
            {
                try
                {
                    string stDate = string.Empty;
                    string endDate = string.Empty;
                    if (_SIManager.SearchByDateRange)
                    {
                        if (_SIManager.IsColumnSearchable(CatalogSearch.CatalogLetterContact, "CreatedOn"))
                        {
                            stDate = string.Format("{0:" + Constants.UTCDBDateFormat + "}", oFromDate.ToUniversalTime());
                            endDate = string.Format("{0:" + Constants.UTCDBDateFormat + "}", oToDate.ToUniversalTime().AddDays(1));
                            stDate = string.Format(Constants.Expr_GreaterorEqual, "CreatedOn", stDate);
                            endDate = string.Format(Constants.Expr_LessorEqual, "CreatedOn", endDate);
                        }
                    }
                    else
                    {
                        _oRequestInfo.SkipMoreRecords = true;
                    } 
                    _oRequestInfo.Request = Constants.LetterContact;
                    _oRequestInfo.Args = new object[] { _ContactID, stDate, endDate, 
                            string.IsNullOrEmpty(PageSize) ? Constants.PageSize : PageSize};
                    _oRequestInfo.TableName = "LetterContact";
                    _oRequestInfo.HeaderTextNode = Constants.LetterContact + "/";
                    _oRequestInfo.DeleteID = false;
                    _oRequestInfo.IsDatasetNeeded = false;
                    Util.GetDataFromResponse(_oRequestInfo);
                    _DtLetterContact = _oRequestInfo.dt;
                    if (_DtLetterContact != null && _DtLetterContact.Rows.Count > 0)
                    {
                        // MethodVal is filled by FormatColumns with the raw method code before the
                        // lookup below turns the method column into text, so both forms remain
                        // available.
                        DataColumn methoddata = new DataColumn("MethodVal", Type.GetType("System.String"));
                        _DtLetterContact.Columns.Add(methoddata);
                        FormatColumns(ref _DtLetterContact, "LetterContact");
                        Util.GetLookupstringvalues(ref _DtLetterContact, ResourceHelper.COL_LETTERCONTACT_METHOD, Constants.eLookupId.LETTERSENTMETHOD);
                        Util.GetLookupstringvalues(ref _DtLetterContact, ResourceHelper.COL_LETTERCONTACT_PRIVATE, Constants.eLookupId.PRIVATE);
                    }
                    else
                    {
                        _DtLetterContact = null;
                    }
                    _oRequestInfo.Reset();
                }
                catch (Exception ex)
                {
                    _SIManager.LogException(ex);
                }
            }
        }

        /// <summary>
        /// Derived from the table: true whenever the last fetch found rows, since an empty result
        /// stores null.
        /// </summary>
        public bool HasLetterLog
        {
            get
            {
                if (_DtLetterContact != null)
                    return true;
                return false;
            }
        }

        internal DataTable GetLetterLogTable
        {
            get { return _DtLetterContact; }
        }
        #endregion
        #region Position
        /// <summary>
        /// Fetches investment positions only for non-advisors whose licence has investments,
        /// filtered by the given holding type or by all preferred investment types. Dates are
        /// formatted, the value column is summed into _TotalPositionValue, and a descending
        /// ModifiedOn sort is set on the table's DefaultView.
        /// </summary>
        public void GetPosition(string HoldingType)
        {
            if (!string.IsNullOrEmpty(_ContactID) && !IsAdvisor && _SIManager.LicenseInfo.HasInvestement)
            {
                try
                {
                    // An empty InvestmentUIPreference list returns before the table and total are
                    // cleared, so earlier results stay.
                    if (_SIManager.InvestmentUIPreference.Count() == 0)
                    {
                        return;
                    }

                    // Cleared before the request so that a failed or empty fetch reports no
                    // positions and a zero total.
                    _DtPosition = null;
                    _TotalPositionValue = 0;
                    if (!string.IsNullOrEmpty(HoldingType))
                    {
                        // A given holding type gives an 'eq' expression; an empty one gives an
                        // 'in' over all preferred investment types joined with commas.
                        HoldingType = _SIManager.GetSIExpr("HoldingType", HoldingType, "eq");
                    }
                    else
                    {
                        HoldingType = _SIManager.GetSIExpr("HoldingType", string.Join(",", _SIManager.InvestmentUIPreference), "in");
                    }

                    List<string> TablestoMerge = new List<string>();
                    TablestoMerge.Add("AcctMaster");

                    _oRequestInfo.Request = Constants.Position;
                    _oRequestInfo.Args = new object[] { _ContactID, HoldingType};
                    _oRequestInfo.TableName = "Position";
                    _oRequestInfo.HeaderTextNode = Constants.Position + "/";
                    _oRequestInfo.DeleteID = true;
                    _oRequestInfo.IsDatasetNeeded = false;
                    _oRequestInfo.TablestoMerge = TablestoMerge;

                    Util.GetDataFromResponse(_oRequestInfo);
                    _DtPosition = _oRequestInfo.dt;
                    if (_DtPosition != null && _DtPosition.Rows.Count > 0)
                    {
                        FormatColumns(ref _DtPosition, "Position");
                        if (_DtPosition.Columns.Contains(ResourceHelper.COL_POSITION_VALUE))
                        {
                            // Cells that do not parse as double are skipped: values 100.5, empty
                            // and 20 give a total of 120.5.
                            double v = 0;
                            foreach (DataRow dr in _DtPosition.Rows)
                            {
                                if (Double.TryParse(dr[ResourceHelper.COL_POSITION_VALUE].ToString(), out v))
                                {
                                    _TotalPositionValue += v;
                                }
                            }
                        }
                        Util.GetLookupstringvalues(ref _DtPosition, ResourceHelper.COL_POSITION_STATUS, Constants.eLookupId.POSITIONSTATUS);
                        // Only the DefaultView is sorted, and the table rows keep server order;
                        // code that reads through DefaultView sees newest-modified first.
                        _DtPosition.DefaultView.Sort = ResourceHelper.COL_SP_MODIFIEDON + " desc";
                    }
                    else
                    {
                        _DtPosition = null;
                        _TotalPositionValue = 0;
                    }
                    _oRequestInfo.Reset();
                }

                catch (Exception ex)
                {
                    _SIManager.LogException(ex);
                }
            }
        }
        internal bool HasPosition
        {
            get
            {
                if (_DtPosition != null)
                    return true;
                return false;
            }
        }

        internal DataTable GetPositionTable
        {
            get { return _DtPosition; }
        }
        internal double PositionValue
        {
            get { return _TotalPositionValue; }
        }
        #endregion

        #region PreSale
        /// <summary>
        /// Fetches proposal-tracking rows for the contact and adds case-manager name, case-manager
        /// e-mail and file-name columns taken from the User, UserProfile and Image tables of the
        /// response dataset. Runs only with a resolved contact and a licence with the presale role.
        /// </summary>
        public void GetPresaleActivities()
        {
            if (!string.IsNullOrEmpty(_ContactID) && _SIManager.LicenseInfo.HasPresaleRole)
            {
                try
                {
                    _oRequestInfo.Request = Constants.Presales;
                    // The first argument names the field matched against the contact:
                    // PrimaryAgentID for advisors, PrimaryInsuredID otherwise.
                    _oRequestInfo.Args = new object[] { IsAdvisor ? "PrimaryAgentID" : "PrimaryInsuredID", _ContactID};
                    _oRequestInfo.TableName = "ProposalTracking";
                    _oRequestInfo.HeaderTextNode = Constants.Presales + "/";
                    _oRequestInfo.DeleteID = false;
                    // Empties any merge list left on the shared request by an earlier fetch.
                    _oRequestInfo.TablestoMerge.Clear();
                    _oRequestInfo.IsDatasetNeeded = true;
                    Util.GetDataFromResponse(_oRequestInfo);
                    _DtPresaleActivities = _oRequestInfo.dt;

                    //Case Manager Name
                    if (_oRequestInfo.ResponseDataset.Tables["User"] != null && _oRequestInfo.ResponseDataset.Tables["User"].Rows.Count > 0)
                    {
                        DataColumn mgrName = new DataColumn(ResourceHelper.COL_PRESALE_CASEMGRNAME, Type.GetType("System.String"));
                        _DtPresaleActivities.Columns.Add(mgrName);
                        // Names are copied by position: row i of User goes to row i of the
                        // activity table; e-mails below follow the same rule with UserProfile.
                        for (int i = 0; i < _oRequestInfo.ResponseDataset.Tables["User"].Rows.Count; i++)
                        {
                            _DtPresaleActivities.Rows[i][ResourceHelper.COL_PRESALE_CASEMGRNAME] = _oRequestInfo.ResponseDataset.Tables["User"].Rows[i]["FullName"];
                        }
                    }
                    //Case Mananger Email
                    if (_oRequestInfo.ResponseDataset.Tables["UserProfile"] != null && _oRequestInfo.ResponseDataset.Tables["UserProfile"].Rows.Count > 0)
                    {
                        DataColumn cm_Email = new DataColumn(ResourceHelper.COL_PRESALE_CASEMGREMAIL, Type.GetType("System.String"));
                        _DtPresaleActivities.Columns.Add(cm_Email);

                        for (int i = 0; i < _oRequestInfo.ResponseDataset.Tables["UserProfile"].Rows.Count; i++)
                        {
                            _DtPresaleActivities.Rows[i][ResourceHelper.COL_PRESALE_CASEMGREMAIL] = _oRequestInfo.ResponseDataset.Tables["UserProfile"].Rows[i]["EMail"];
                        }
                    }
                    
                    //Image Description Start
                    DataColumn filename = new DataColumn(ResourceHelper.COL_PRESALE_FILENAME, Type.GetType("System.String"));
                    // The file-name column is added even when there are no images, so the column
                    // set is the same either way.
                    _DtPresaleActivities.Columns.Add(filename);
                    if (_oRequestInfo.ResponseDataset.Tables["Image"] != null && _oRequestInfo.ResponseDataset.Tables["Image"].Rows.Count > 0)
                    {
                        for (int j = 0; j < _DtPresaleActivities.Rows.Count; j++)
                        {
                                if (_DtPresaleActivities.Rows[j]["ImageID"] != null && !String.IsNullOrEmpty(Convert.ToString(_DtPresaleActivities.Rows[j]["ImageID"])))
                                {
                                    // For a row with an ImageID, the first Image row with the same
                                    // ProposalTracking_Id supplies the description shown as the
                                    // file name.
                                    DataRow[] dr = _oRequestInfo.ResponseDataset.Tables["Image"].Select("ProposalTracking_Id=" + _DtPresaleActivities.Rows[j]["ProposalTracking_Id"].ToString());
                                    if (dr.Count() > 0)
                                    {
                                        if (dr[0]["Description"] != null)
                                            _DtPresaleActivities.Rows[j][ResourceHelper.COL_PRESALE_FILENAME] = Convert.ToString(dr[0]["Description"]);
                                    }
                                }
                            
                        }
                    }
                    //Image Description End

                    if (_DtPresaleActivities != null && _DtPresaleActivities.Rows.Count > 0)
                    {
                        Util.GetLookupstringvalues(ref _DtPresaleActivities, ResourceHelper.COL_PRESALE_GENDER, Constants.eLookupId.GENDER);
                        Util.GetLookupstringvalues(ref _DtPresaleActivities, ResourceHelper.COL_PRESALE_ACTION, Constants.eLookupId.ACTIONSTATUS);
                    }
                    else
                    {
                        // An empty result is stored as null, which HasPresaleActivities reports as
                        // false.
                        _DtPresaleActivities = null;
                    }
                    _oRequestInfo.Reset();
                }
                catch (Exception ex)
                {
                    _SIManager.LogException(ex);
                }

            }
        }
        internal bool HasPresaleActivities
        {
            get
            {
                if (_DtPresaleActivities != null)
                    return true;
                return false;
            }
        }

        internal DataTable GetPresaleActivitiesTable
        {
            get { return _DtPresaleActivities; }
        }

        /// <summary>
        /// Opens the current row's document when the presale table has an ImageID column and that
        /// cell is not empty; it returns quietly for an empty grid or when there is no current row.
        /// </summary>
        internal void OpenPresaleDocument(ref DataGridView dgv)
        {
            try
            {
                if (dgv.Rows.Count <= 0)
                {
                    return;
                }
                if (dgv.CurrentRow == null)
                {
                    return;
                }
                if (dgv.SelectedRows[0].Index < 0)
                {
                    return;
                }
                if (GetPresaleActivitiesTable.Columns.Contains("ImageID") && !String.IsNullOrEmpty(Convert.ToString(dgv.CurrentRow.Cells["ImageID"].Value)))
                {
                    OpenDocuments(dgv.CurrentRow, "ImageID");
                }
            }
            catch (Exception ex)
            {
                _SIManager.LogException(ex);
            }
        }
        #endregion
        #region Relations

        /// <summary>
        /// Requests the contact's relations, using KeyRelSearch_Business for business contacts and
        /// KeyRelSearch otherwise, and projects them into lists of a full name plus a description.
        /// On a non-OK status neither list is reassigned, so the previous results stay.
        /// </summary>
        public void GetRelations()
        {
            try
            {
                if (!string.IsNullOrEmpty(_ContactID))
                {
                    XDocument xDoc;
                    string response = string.Empty;
                    string request = string.Empty;
                    if (_IsBusinessContact)
                    {
                        request = string.Format(SIManager.Instance.GetRequestxml(Constants.KeyRelSearch_Business).InnerXml, _ContactID);
                    }
                    else
                    {
                        request = string.Format(SIManager.Instance.GetRequestxml(Constants.KeyRelSearch).InnerXml, _ContactID);
                    }
                    response = _SIManager.SendFile(request);

                    if (_SIManager.IsResponseStatusOK)
                    {
                        xDoc = XDocument.Parse(response);
                    }
                    else
                    {
                        xDoc = null;
                    }
                    if (xDoc != null)
                    {
                        // Relation elements whose first RelatedTo child has content become {
                        // FullName, RelationTypeDescription }; a missing RelatedTo, FullName or
                        // RelationTypeText throws while the list is built and ends in the catch.
                        var relations = xDoc.Root
                            .Descendants("Relations")
                            .Descendants("Relation")
                            .Where(c => c.Descendants("RelatedTo").First().Descendants().Any())
                            .Select(c => new
                            {
                                FullName = c.Descendants("RelatedTo").First().Element("FullName").Value,
                                RelationTypeDescription = c.Element("RelationTypeText").Value
                            });

                        // Null rather than an empty list marks no relations, which is what
                        // HasRelations tests.
                        _RelationsList = null;
                        if (relations.ToList().Count > 0)
                        {
                            _RelationsList = relations.ToList();
                        }

                        // A business lists the persons linked to it (the Contact inside each
                        // ContactBus); a person lists its businesses (the Business inside
                        // ContactBusiness/ContactBus). A missing RoleText shows as "<None>".
                        if (_IsBusinessContact)
                        {
                            var BusinessRelations = xDoc.Root
                                    .Descendants("ContactBus")
                                    .Where(c => c.Descendants("Contact").First().Descendants().Any())
                                    .Select(c => new
                                    {
                                        FullName = c.Descendants("Contact").First().Element("FullName").Value,
                                        RoleTypeDescription = c.Element("RoleText") == null ? "<None>" : c.Element("RoleText").Value
                                    });

                            _BusinessRelationsList = null;
                            if (BusinessRelations.ToList().Count > 0)
                            {
                                _BusinessRelationsList = BusinessRelations.ToList();
                            }
                        }
                        else
                        {
                            var BusinessRelations = xDoc.Root
                                    .Descendants("ContactBusiness")
                                    .Descendants("ContactBus")
                                    .Where(c => c.Descendants("Business").First().Descendants().Any())
                                    .Select(c => new
                                    {
                                        FullName = c.Descendants("Business").First().Element("FullName").Value,
                                        RoleTypeDescription = c.Element("RoleText") == null ? "<None>" : c.Element("RoleText").Value
                                    });

                            _BusinessRelationsList = null;
                            if (BusinessRelations.ToList().Count > 0)
                            {
                                _BusinessRelationsList = BusinessRelations.ToList();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _SIManager.LogException(ex);
            }

        }

        internal bool HasRelations
        {
            get
            {
                if (_RelationsList != null)
                    return true;
                return false;
            }
        }

        internal bool HasBusinessRelations
        {
            get
            {
                if (_BusinessRelationsList != null)
                    return true;
                return false;
            }
        }

        internal object RelationList
        {
            get { return _RelationsList; }
        }

        internal object BusinessRelationList
        {
            get { return _BusinessRelationsList; }
        }
        #endregion

        #region GroupPolicies
        /// <summary>
        /// Loads group policies into _DtGrpPolicies by one of three requests. Advisors use
        /// GroupPolicyDetails_Advisor; a business uses GroupPolicyDetails_Business with its own
        /// contact ID; a person uses GroupPolicyDetails with group policy IDs from
        /// Util.GetGrpPolicyIDs. All paths filter by holding type and then share the sorting,
        /// case-manager e-mail and formatting steps.
        /// </summary>
        public void GetGroupPolicieslist(string HoldingType)
        {
            if (!string.IsNullOrEmpty(_ContactID))
            {
                // An empty GrpPolicyUIPreference list stops the method before any request, and the
                // previous table and flag stay.
                if (_SIManager.GrpPolicyUIPreference.Count() == 0)
                {
                    return;
                }
                
                bool blnPCMstatus = _SIManager.LicenseInfo.HasPCM;
                try
                {
                    if (IsAdvisor)
                    {
                        List<string> TablestoMerge = new List<string>();
                        TablestoMerge.Add("Contact");
                        if (!string.IsNullOrEmpty(HoldingType))
                        {
                            HoldingType = _SIManager.GetSIExpr("Policy.HoldingType", HoldingType, "eq");
                        }
                        else
                        {
                            HoldingType = _SIManager.GetSIExpr("Policy.HoldingType", string.Join(",", _SIManager.GrpPolicyUIPreference), "in");
                        }
                        _oRequestInfo.Request = Constants.GroupPolicyDetails_Advisor;
                        _oRequestInfo.Args = new object[]{_ContactID, HoldingType};
                        _oRequestInfo.TableName = "Policy";
                        _oRequestInfo.HeaderTextNode = Constants.PENDINGCASE + "/";
                        _oRequestInfo.DeleteID = false;
                        _oRequestInfo.TablestoMerge = TablestoMerge;
                        _oRequestInfo.IsDatasetNeeded = true;
                        if(!blnPCMstatus)
                        {
                            _oRequestInfo.NodeToRemove = "PendingCase";
                        }
                        Util.GetDataFromResponse(_oRequestInfo);
                        //this is done because of the column mappings in key, there's no other way around. 
                        if(_oRequestInfo.dt != null && _oRequestInfo.dt.Columns.Contains(ResourceHelper.COL_CALENDAR_CONTACTNAME))
                        _oRequestInfo.dt.Columns[ResourceHelper.COL_CALENDAR_CONTACTNAME].ColumnName = ResourceHelper.LBL_BUSINESSNAME;
                        _DtGrpPolicies = _oRequestInfo.dt;
                    }
                    else
                    {
                        _DtGrpPolicies = null;
                        List<string> lPolicies = null;
                        // Business contacts skip the policy-ID lookup, and the || short-circuit
                        // below keeps the still-null lPolicies from being read for them.
                        if (!_IsBusinessContact)
                        {
                            Util.GetGrpPolicyIDs(_ContactID, out lPolicies);
                        }
                        string policyids = string.Empty;
                        if (_IsBusinessContact || lPolicies.Count > 0)
                        {
                            if (_IsBusinessContact)
                            {
                                // For a business, its own contact ID is the request's first
                                // argument in place of a <v> list.
                                policyids = ContactID;
                                _oRequestInfo.Request = Constants.GroupPolicyDetails_Business;
                            }
                            else
                            {
                                foreach (string p in lPolicies)
                                {
                                    policyids += "<v>" + Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetSubStrByIndex(p, ".", -1) + "</v>";
                                }
                                _oRequestInfo.Request = Constants.GroupPolicyDetails;
                            }

                            if (!string.IsNullOrEmpty(HoldingType))
                            {
                                HoldingType = _SIManager.GetSIExpr("Policy.HoldingType", HoldingType, "eq");
                            }
                            else
                            {
                                HoldingType = _SIManager.GetSIExpr("Policy.HoldingType", string.Join(",", _SIManager.GrpPolicyUIPreference), "in");
                            }
                            _oRequestInfo.Args = new object[] { policyids, HoldingType};
                            _oRequestInfo.TableName = "Policy";
                            _oRequestInfo.HeaderTextNode = Constants.PENDINGCASE + "/";
                            _oRequestInfo.DeleteID = false;
                            _oRequestInfo.IsDatasetNeeded = true;
                            if (!blnPCMstatus)
                            {
                                _oRequestInfo.NodeToRemove = "PendingCase";
                            }
                            Util.GetDataFromResponse(_oRequestInfo);
                            _DtGrpPolicies = _oRequestInfo.dt;

                            //Business Name in table
                            if (_oRequestInfo.ResponseDataset.Tables["InterestParty"] != null && _oRequestInfo.ResponseDataset.Tables["Contact"] != null)
                            {
                                _oRequestInfo.ResponseDataset.Tables["InterestParty"].Merge(_oRequestInfo.ResponseDataset.Tables["Contact"]);
                                _DtInterestParty = _oRequestInfo.ResponseDataset.Tables["InterestParty"];
                                DataColumn businessName = new DataColumn(ResourceHelper.LBL_BUSINESSNAME, Type.GetType("System.String"));
                                _DtGrpPolicies.Columns.Add(businessName);
                                for (int i = 0; i < _DtGrpPolicies.Rows.Count; i++)
                                {
                                    DataRow[] dr = _DtInterestParty.Select("PartyRole=1 and InterestParties_Id=" + i);
                                    if (dr.Count() > 0)
                                    {
                                        if (dr[0]["LastName"] != null)
                                            _DtGrpPolicies.Rows[i][ResourceHelper.LBL_BUSINESSNAME] = Convert.ToString(dr[0]["LastName"]);
                                    }
                                }
                            }
                        }
                    }

                    if (_DtGrpPolicies != null && _DtGrpPolicies.Rows.Count > 0)
                    {
                        // Sorted and copied with ToTable before the e-mail column is added, so the
                        // indexes below follow the sorted order.
                        _DtGrpPolicies.DefaultView.Sort = ResourceHelper.COL_SP_MODIFIEDON + " desc";
                        _DtGrpPolicies = _DtGrpPolicies.DefaultView.ToTable();

                        //Get EMail ID of Case Managers
                        if (_oRequestInfo.ResponseDataset.Tables["UserProfile"] != null && _oRequestInfo.ResponseDataset.Tables["UserProfile"].Rows.Count > 0)
                        {
                            // Same rule as for pending cases: the first UserProfile or AgencyRep
                            // row whose PendingCase_Id equals Policy_Id gives the case-manager
                            // e-mail.
                            DataColumn cm_Email = new DataColumn("CaseMgrEmail", Type.GetType("System.String"));
                            _DtGrpPolicies.Columns.Add(cm_Email);

                            DataTable dtUserProfile = _oRequestInfo.ResponseDataset.Tables["UserProfile"];
                            dtUserProfile.Merge(_oRequestInfo.ResponseDataset.Tables["AgencyRep"]);
                            for (int i = 0; i < _DtGrpPolicies.Rows.Count; i++)
                            {
                                string strPolicy_ID = Convert.ToString(_DtGrpPolicies.Rows[i]["Policy_Id"]);
                                DataRow[] dr = dtUserProfile.Select("PendingCase_Id=" + strPolicy_ID);
                                if (dr.Count() > 0)
                                {
                                    if (dr[0]["EMail"] != null)
                                        _DtGrpPolicies.Rows[i]["CaseMgrEmail"] = Convert.ToString(dr[0]["EMail"]);
                                }
                            }
                        }

                        FormatColumns(ref _DtGrpPolicies, "Policy");
                        _HasGrpPolicyData = true;
                    }
                    else
                    {
                        _HasGrpPolicyData = false;
                        _DtGrpPolicies = null;
                    }
                    _oRequestInfo.Reset();
                }
                catch (Exception ex)
                {
                    _SIManager.LogException(ex);
                }
            }
        }

        public bool HasGrpPolicyData
        {
            get { return this._HasGrpPolicyData; }
        }

        public DataTable GetGrpPolicyDatatable
        {
            get { return this._DtGrpPolicies; }
        }
        #endregion

        #region  FormatColumns
        /// <summary>
        /// Rewrites cells in place, row by row, according to the table kind. It converts server
        /// date/times to local time, fills helper columns the callers added beforehand, and
        /// replaces codes with lookup text. An exception on any row is logged and ends the loop,
        /// leaving later rows unconverted.
        /// </summary>
        private void FormatColumns(ref DataTable dt, string TableName)
        {
            try
            {
                string strDTformatlong = "{0:" + Constants.LongDateFormat + "}";
                string strDTformatshort = "{0:" + Constants.ShortDateFormat + "}";
                foreach (DataRow dr in dt.Rows)
                {
                    DateTime convertedDate;
                    switch (TableName)
                    {
                        case "SmartPad":
                            {
                                if (dr[ResourceHelper.COL_SP_DATE] != DBNull.Value)
                                {
                                    // A date parsed without a zone marker has
                                    // DateTimeKind.Unspecified, which ToLocalTime treats as UTC,
                                    // so the server's UTC times become local. The time column
                                    // receives the same converted value.
                                    dr[ResourceHelper.COL_SP_DATE] = Convert.ToDateTime((dr[ResourceHelper.COL_SP_DATE]).ToString()).ToLocalTime();
                                    dr[ResourceHelper.COL_SP_TIME] = dr[ResourceHelper.COL_SP_DATE];
                                }
                                // HTMLNotes holds the notes text, or empty for DBNull; the type
                                // column is then replaced by its SMARTPADTYPE lookup text.
                                dr["HTMLNotes"] = dr[ResourceHelper.COL_SP_NOTES] == DBNull.Value ? "" : dr[ResourceHelper.COL_SP_NOTES].ToString();
                                dr[ResourceHelper.COL_CALENDAR_TYPE] = Util.GetLookupstringvalues(dr[ResourceHelper.COL_CALENDAR_TYPE].ToString(), Constants.eLookupId.SMARTPADTYPE);
                                break;
                            }
                        // Policy and Image share the CreatedOn conversion. Policy also converts
                        // ModifiedOn and the premium-mode code, while Image replaces its MIME type
                        // with a description from GetMimeType.
                        case "Policy":
                        case "Image":
                            {
                                if (dr[ResourceHelper.COL_POLICY_CREATEDON] != DBNull.Value)
                                {
                                    dr[ResourceHelper.COL_POLICY_CREATEDON] = Convert.ToDateTime(string.Format(strDTformatlong, dr[ResourceHelper.COL_POLICY_CREATEDON].ToString())).ToLocalTime();
                                }
                                if (TableName == "Policy")
                                {
                                    if (dr[ResourceHelper.COL_SP_MODIFIEDON] != DBNull.Value)
                                    {
                                        dr[ResourceHelper.COL_SP_MODIFIEDON] = Convert.ToDateTime(string.Format(strDTformatlong, dr[ResourceHelper.COL_SP_MODIFIEDON].ToString())).ToLocalTime();
                                    }
                                    if (dr.Table.Columns.Contains(ResourceHelper.COL_POLICY_PREMIUMMODE) && dr[ResourceHelper.COL_POLICY_PREMIUMMODE] != DBNull.Value)
                                    {
                                        dr[ResourceHelper.COL_POLICY_PREMIUMMODE] = Util.GetLookupstringvalues(dr[ResourceHelper.COL_POLICY_PREMIUMMODE].ToString(), Constants.eLookupId.PREMIUMMODE);
                                    }
                                }
                                else if (TableName == "Image" && dr.Table.Columns.Contains(ResourceHelper.COL_CALENDAR_TYPE) && dr[ResourceHelper.COL_CALENDAR_TYPE] != DBNull.Value)
                                {
                                    dr[ResourceHelper.COL_CALENDAR_TYPE] = GetMimeType(dr);
                                }
                                break;
                            }
                        case "Activity":
                            {
                                // StartTime starts as a copy of the server start date and is
                                // blanked for to-dos and all-day events; otherwise it becomes the
                                // local start time.
                                dr[ResourceHelper.COL_STARTTIME] = dr[ResourceHelper.COL_ACTLOG_STARTDATE];
                                if (dr[ResourceHelper.COL_ACTLOG_TODO].ToString() == "1" || dr[ResourceHelper.COL_ACTLOG_ALLDAYEVENT].ToString() == "1")
                                {
                                    dr[ResourceHelper.COL_STARTTIME] = DBNull.Value;
                                }
                                else
                                {
                                    dr[ResourceHelper.COL_STARTTIME] = Convert.ToDateTime(dr[ResourceHelper.COL_STARTTIME]).ToLocalTime();
                                }
                                // The raw type code is saved to colActType_id before the type
                                // column is overwritten with ACTIVITYTYPE lookup text, otherwise
                                // the code would be lost.
                                dr["colActType_id"] = dr[ResourceHelper.COL_CALENDAR_TYPE] == DBNull.Value ? "" : dr[ResourceHelper.COL_CALENDAR_TYPE].ToString();
                                dr[ResourceHelper.COL_CALENDAR_TYPE] = Util.GetLookupstringvalues(dr[ResourceHelper.COL_CALENDAR_TYPE].ToString(), Constants.eLookupId.ACTIVITYTYPE);
                                // StartDate is converted only after it was copied, so the
                                // ToLocalTime on StartTime above applied to the original server
                                // value.
                                dr[ResourceHelper.COL_ACTLOG_STARTDATE] = Convert.ToDateTime(dr[ResourceHelper.COL_ACTLOG_STARTDATE]).ToLocalTime();
                                dr["EndDate"] = Convert.ToDateTime(dr["EndDate"]).ToLocalTime();
                                break;
                            }
                        case "AcctMaster":
                            {
                                if (dr[ResourceHelper.COL_ACCNT_OPENDATE] != DBNull.Value)
                                {
                                    // The open date becomes a short date string in local time, so
                                    // the column ends up holding text in the current culture's
                                    // short-date format.
                                    convertedDate = Convert.ToDateTime(string.Format("{0:MM/dd/yyyy}", dr[ResourceHelper.COL_ACCNT_OPENDATE].ToString()));
                                    dr[ResourceHelper.COL_ACCNT_OPENDATE] = convertedDate.ToLocalTime().ToShortDateString();
                                }
                                break;
                            }
                        case "AgentLicense":
                            {
                                if (dr[ResourceHelper.COL_AGNTLIC_LOBs] != DBNull.Value)
                                {
                                    string lobs = Convert.ToString(dr[ResourceHelper.COL_AGNTLIC_LOBs]);
                                    // LOB lists arrive with <br></br> separators, which are
                                    // replaced by Environment.NewLine so each LOB sits on its own
                                    // line in the cell.
                                    lobs = lobs.Replace("<br></br>", Environment.NewLine);
                                    dr[ResourceHelper.COL_AGNTLIC_LOBs] = lobs;
                                }
                                break;
                            }
                        case "LetterContact":
                            {
                                // MethodVal keeps the raw method code before GetLetterLog replaces
                                // the method column with lookup text.
                                dr["MethodVal"] = dr[ResourceHelper.COL_LETTERCONTACT_METHOD] == DBNull.Value ? "" : dr[ResourceHelper.COL_LETTERCONTACT_METHOD].ToString();
                                if (dr[ResourceHelper.COL_POLICY_CREATEDON] != DBNull.Value)
                                {
                                    dr[ResourceHelper.COL_POLICY_CREATEDON] = Convert.ToDateTime(string.Format(strDTformatlong, dr[ResourceHelper.COL_POLICY_CREATEDON].ToString())).ToLocalTime();
                                }
                                break;
                            }
                        case "Position":
                            {
                                // Position columns are optional, so each one is checked before
                                // use; share dates go through the short format string and the
                                // others through the long one.
                                if (dt.Columns.Contains(ResourceHelper.COL_POSITION_PRICEDATE))
                                {
                                    if (dr[ResourceHelper.COL_POSITION_PRICEDATE] != DBNull.Value)
                                    {
                                        dr[ResourceHelper.COL_POSITION_PRICEDATE] = Convert.ToDateTime(string.Format(strDTformatlong, dr[ResourceHelper.COL_POSITION_PRICEDATE].ToString())).ToLocalTime();
                                    }
                                }
                                if (dt.Columns.Contains(ResourceHelper.COL_POSITION_PURCHASEDATE))
                                {
                                    if (dr[ResourceHelper.COL_POSITION_PURCHASEDATE] != DBNull.Value)
                                    {
                                        dr[ResourceHelper.COL_POSITION_PURCHASEDATE] = Convert.ToDateTime(string.Format(strDTformatlong, dr[ResourceHelper.COL_POSITION_PURCHASEDATE].ToString())).ToLocalTime();
                                    }
                                }
                                if (dt.Columns.Contains(ResourceHelper.COL_SP_MODIFIEDON))
                                {
                                    if (dr[ResourceHelper.COL_SP_MODIFIEDON] != DBNull.Value)
                                    {
                                        dr[ResourceHelper.COL_SP_MODIFIEDON] = Convert.ToDateTime(string.Format(strDTformatlong, dr[ResourceHelper.COL_SP_MODIFIEDON].ToString())).ToLocalTime();
                                    }
                                }
                                if (dt.Columns.Contains(ResourceHelper.COL_POSITION_SHAREDATE))
                                {
                                    if (dr[ResourceHelper.COL_POSITION_SHAREDATE] != DBNull.Value)
                                    {
                                        dr[ResourceHelper.COL_POSITION_SHAREDATE] = Convert.ToDateTime(string.Format(strDTformatshort, dr[ResourceHelper.COL_POSITION_SHAREDATE].ToString())).ToLocalTime();
                                    }
                                }
                                break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                _SIManager.LogException(ex);
            }

        }
        #endregion

        #region Get Process
        /// <summary>
        /// Sends one OpportunityProcess request for the type ID and returns the first
        /// OpportunityType value. The result is empty for an empty ID, a non-OK status, or any
        /// error, including a reply with no OpportunityType.
        /// </summary>
        private string GetProcessName(string TypeID)
        {
            string ProcessName = string.Empty;
            if (!string.IsNullOrEmpty(TypeID))
            {
                try
                {
                    string request = string.Format(_SIManager.GetRequestxml(Constants.OpportunityProcess).InnerXml, TypeID);
                    string response = _SIManager.SendFile(request);

                    if (_SIManager.IsResponseStatusOK)
                    {
                        ProcessName = XDocument.Parse(response).Descendants("OpportunityType").First().Value;
                    }
                }
                catch (Exception ex)
                {
                    _SIManager.LogException(ex);
                }
            }
            return ProcessName;
        }
        #endregion

        #region GetMimeTypes
        /// <summary>
        /// Finds a readable type for a document row. It first tries the file extension of the URL
        /// column through the registry, which also sets the row's Icon. If that gives nothing, it
        /// uses the MIME type in the type column. Errors are logged and give an empty description.
        /// </summary>
        private string GetMimeType(DataRow dr)
        {
            string TypeDescription = string.Empty;
            try
            {
                string extension = string.Empty;
                if (dr.Table.Columns.Contains(ResourceHelper.COL_DOCLIST_URL) && dr[ResourceHelper.COL_DOCLIST_URL] != DBNull.Value)
                {
                    // FileInfo is used only to take the extension, so a URL ending in report.pdf
                    // gives ".pdf".
                    FileInfo fileinfo = new FileInfo(dr[ResourceHelper.COL_DOCLIST_URL].ToString());
                    extension = fileinfo.Extension;
                    TypeDescription = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetDescriptionByExtn(extension);
                    dr["Icon"] = Util.GetIconForFileType(_Handle, extension);
                }
                if (string.IsNullOrEmpty(TypeDescription))
                {
                    TypeDescription = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetDescriptionByMimeType(dr[ResourceHelper.COL_CALENDAR_TYPE].ToString());
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }

            return TypeDescription;
        }
        #endregion

        #region SplitphoneNumber
        /// <summary>
        /// Splits a phone string into a country code (after '+', up to the next space), an area
        /// code (inside parentheses), an extension (after 'x') and the remaining number, each
        /// trimmed. Example: "+12 (345) 678 x9" leaves "(345) 678 x9" after the country code 12,
        /// then " 678 x9" after the area code 345, then " 678" after the extension 9, giving the
        /// number 678.
        /// </summary>
        private void SplitPhoneNumber(string PhoneNumber, out string Phone, out string strCountryCode, out string strAreaCode, out string strExtn)
        {
            Phone = string.Empty;
            strCountryCode = string.Empty;
            strAreaCode = string.Empty;
            strExtn = string.Empty;

            try
            {
                PhoneNumber.Trim();
                string numberTemp = string.Empty;
                numberTemp = PhoneNumber;
                int newIndex = numberTemp.IndexOf("+");
                // A '+' with no later space, or a '(' with no later ')', makes IndexOf return -1
                // and Substring throw; the catch logs it and the outputs keep the values set so
                // far.
                if (newIndex >= 0)
                {
                    numberTemp = numberTemp.Substring((newIndex + 1));
                    newIndex = numberTemp.IndexOf(" ");
                    strCountryCode = numberTemp.Substring(0, newIndex);
                    if (!String.IsNullOrEmpty(strCountryCode))
                    {
                        strCountryCode = strCountryCode.Trim();
                    }
                    numberTemp = numberTemp.Substring((newIndex + 1));
                }
                // Fetch the AreaCode and remove that
                newIndex = numberTemp.IndexOf("(");
                if (newIndex >= 0)
                {
                    numberTemp = numberTemp.Substring((newIndex + 1));
                    newIndex = numberTemp.IndexOf(")");
                    strAreaCode = numberTemp.Substring(0, newIndex);
                    if (!String.IsNullOrEmpty(strAreaCode))
                    {
                        strAreaCode = strAreaCode.Trim();
                    }

                    numberTemp = numberTemp.Substring((newIndex + 1));
                }
                // Fetch by ExtnNo and remove that
                newIndex = numberTemp.IndexOf("x");
                if (newIndex >= 0)
                {
                    strExtn = numberTemp.Substring((newIndex + 1));
                    if (!String.IsNullOrEmpty(strExtn))
                    {
                        strExtn = strExtn.Trim();
                    }
                    // Cuts at newIndex - 1, which drops the character just before 'x', the space
                    // in "678 x9"; an 'x' at the very start gives a length of -1 and throws.
                    numberTemp = numberTemp.Substring(0, (newIndex - 1));
                    if (!String.IsNullOrEmpty(numberTemp))
                    {
                        numberTemp = numberTemp.Trim();
                    }
                }
                // Remaining is the Phone No
                Phone = numberTemp.Trim();

                strCountryCode = strCountryCode.Trim();
                strAreaCode = strAreaCode.Trim();
                strExtn = strExtn.Trim();
            }
            catch (Exception ex)
            {
                _SIManager.LogException(ex);
            }
        }

        #endregion
    }
}
