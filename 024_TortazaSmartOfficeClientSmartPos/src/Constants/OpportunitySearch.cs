namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
    /// <summary>
    /// OpportunitySearch, class holds the request method related data.
    /// </summary>
    class OpportunitySearch
    {       
        // Reuqest XPath
        /// <summary>
        /// Contact id.
        /// </summary>
       public static readonly string ExprContactId = "search/condition/expr/v";
       /// <summary>
       /// Opportunity id.
       /// </summary>
       public static readonly string ExprOppurtunityId = "search/object/Opportunity/@id";
    }
}
