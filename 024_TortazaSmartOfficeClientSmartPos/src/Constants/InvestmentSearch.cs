namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
    /// <summary>
    /// InvestmentSearch, class holds the request method related data.
    /// </summary>
    class InvestmentSearch
    {       
        // Reuqest XPath
        /// <summary>
        /// Contact id.
        /// </summary>
       public static readonly string ExprContactId = "search/condition/expr/v";
    }
}
