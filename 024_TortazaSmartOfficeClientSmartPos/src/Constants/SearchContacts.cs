namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
    /// <summary>
    /// SearchContacts, class holds the request method related data.
    /// </summary>
    class SearchContacts
    {
       /// <summary>
       /// Condition.
       /// </summary>
       public static readonly string SearchExpr = "search/condition";
       /// <summary>
       /// Top object.
       /// </summary>
       public static readonly string TopObject = "Contact";
       /// <summary>
       /// Id.
       /// </summary>
       public static readonly string ContactId = "search/object/Contact/@id";

       /// <summary>
       /// Preferred Address.
       /// </summary>
       public static readonly string PreferredAddress = "PreferredAddress";
       /// <summary>
       /// Preferred Phone.
       /// </summary>
       public static readonly string PreferredPhone = "PreferredPhone";
       /// <summary>
       /// CountryCode.
       /// </summary>
       public static readonly string CountryCode = "CountryCode";
       /// <summary>
       /// AreaCode.
       /// </summary>
       public static readonly string AreaCode = "AreaCode";
       /// <summary>
       /// PhoneNo.
       /// </summary>
       public static readonly string PhoneNo = "PhoneNo";
       /// <summary>
       /// Line1.
       /// </summary>
       public static readonly string Line1 = "Line1";
       /// <summary>
       /// Line2.
       /// </summary>
       public static readonly string Line2 = "Line2";
       /// <summary>
       /// Line3.
       /// </summary>
       public static readonly string Line3 = "Line3";
       /// <summary>
       /// City.
       /// </summary>
       public static readonly string City = "City";
       /// <summary>
       /// State.
       /// </summary>
       public static readonly string State = "State";
       /// <summary>
       /// Country.
       /// </summary>
       public static readonly string Country = "Country";

       /// <summary>
       /// Contact.
       /// </summary>
       public static readonly string Contact = "search/object/Contact";

       // tags
       /// <summary>
       /// Product.
       /// </summary>
       public static readonly string Product = "Product";
       /// <summary>
       /// Objects.
       /// </summary>
       public static readonly string Objects = "sync/objects";
       /// <summary>
       /// Last Name.
       /// </summary>
       public static readonly string LastName = "LastName";
       /// <summary>
       /// First Name.
       /// </summary>
       public static readonly string FirstName = "FirstName";
       /// <summary>
       /// ContactType.
       /// </summary>
       public static readonly string ContactType = "ContactType";
       /// <summary>
       /// WebAddress.
       /// </summary>
       public static readonly string WebAddress = "WebAddress";
       /// <summary>
       /// WebAddresses.
       /// </summary>
       public static readonly string WebAddresses = "WebAddresses";
       /// <summary>
       /// Address.
       /// </summary>
       public static readonly string Address = "Address";
       /// <summary>
       /// Person.
       /// </summary>
       public static readonly string Person = "Person";
       /// <summary>
       /// Middle Name.
       /// </summary>
       public static readonly string MiddleName = "MiddleName";
       /// <summary>
       /// Suffix.
       /// </summary>
       public static readonly string Suffix = "Suffix";
       /// <summary>
       /// Title.
       /// </summary>
       public static readonly string Title = "Title";
       /// <summary>
       /// Employer Name.
       /// </summary>
       public static readonly string EmployerName = "EmployerName";
       /// <summary>
       /// Remark.
       /// </summary>
       public static readonly string Remark = "Remark";
       /// <summary>
       /// Dob.
       /// </summary>
       public static readonly string Dob = "Dob";
       /// <summary>
       /// Gender.
       /// </summary>
       public static readonly string Gender = "Gender";
       /// <summary>
       /// Occupation.
       /// </summary>
       public static readonly string Occupation = "Occupation";
       /// <summary>
       /// Job Title.
       /// </summary>
       public static readonly string JobTitle = "JobTitle";
       /// <summary>
       /// Private.
       /// </summary>
       public static readonly string Private = "Private";
       /// <summary>
       /// Image Data.
       /// </summary>
       public static readonly string ImageData = "ImageData";
       /// <summary>
       /// Greeting.
       /// </summary>
       public static readonly string Greeting = "Greeting";
       /// <summary>
       /// Request id.
       /// </summary>
       public static readonly string ReqID = "search/condition/expr/v";

    }
}
