namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
    /// <summary>
    /// AcctMasterSearch, class holds the request method related data.
    /// </summary>
    class AcctMasterSearch
    {       
        // Reuqest XPath
        /// <summary>
        /// Contact id.
        /// </summary>
       public static readonly string ExprContactId = "search/condition/expr/v";
    }
}
