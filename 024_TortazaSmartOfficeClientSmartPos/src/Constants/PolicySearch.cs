namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
    /// <summary>
    /// PolicySearch, class holds the request method related data.
    /// </summary>
    class PolicySearch
    {       
        // Reuqest XPath
        /// <summary>
        /// Expr node.
        /// </summary>
       public static readonly string SearchExpr = "search/condition";
       /// <summary>
       /// Contact id.
       /// </summary>
       public static readonly string ExprContactId = "search/condition/expr/v";
    }
}
