namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
   /// <summary>
    /// KeyRelSearch, class holds the request method related data.
   /// </summary>
   class KeyRelSearch
    {
       /// <summary>
       /// Top object.
       /// </summary>
       public static readonly string TopObject = "Relation";
        // Request XPath
       /// <summary>
       /// Value
       /// </summary>
       public static readonly string ExprValue = "search/condition/expr/v";
       /// <summary>
       /// Prop Value
       /// </summary>
       public static readonly string ExprPropCol = "search/condition/expr/@prop";

       /// <summary>
       /// Prop Value
       /// </summary>
       public static readonly string PropContactID = "ContactID";
       /// <summary>
       /// Prop Value
       /// </summary>
       public static readonly string PropBusinessID = "BusinessID";

       /// <summary>
       /// RelatedTo
       /// </summary>
       public static readonly string RelatedTo = "RelatedTo";



    }
}
