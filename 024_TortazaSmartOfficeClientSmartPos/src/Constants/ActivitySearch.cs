namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
    /// <summary>
    /// ActivitySearch, class holds the request xml data.
    /// </summary>
    class ActivitySearch
    {
        /// <summary>
        /// Represents the OK status.
        /// </summary>
        public static readonly string OK = "OK";
        /// <summary>
        /// Represents the xmlpath of status node.
        /// </summary>
        public static readonly string Status = "response/_status";
        /// <summary>
        /// Represents the xmlpath of method node.
        /// </summary>
        public static readonly string MethodStatus = "response/method/_status";
        /// <summary>
        /// Represents the xmlpath of activity node.
        /// </summary>
        public static readonly string ActivityID = "response/insert/Activity/@id";
        // ExprPropCol = Child Node
        /// <summary>
        /// Contact id.
        /// </summary>
        public static readonly string ExprContactId = "search/condition/expr/v";


    }
}
