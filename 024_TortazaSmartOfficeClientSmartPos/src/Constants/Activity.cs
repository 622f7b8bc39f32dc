namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
    /// <summary>
    /// Class representing the xml nodes used for addition of activity.
    /// </summary>
    class Activity
    {
        /// <summary>
        /// To get the specified node.
        /// </summary>
        /// <param name="Node">Node</param>
        /// <returns>string</returns>
        public static string GetXPath(string Node)
        {
            // Prefixes with ParentNode, so GetXPath("Subject") gives Activity/Subject. ParentNode
            // must remain declared above the fields that use this.
            return string.Format("{0}/{1}", ParentNode, Node);
        }

        /// <summary>
        /// Represents the xmlpath of activity node.
        /// </summary>
        public static readonly string ParentNode = "Activity";

        /// <summary>
        /// Represents the xmlpath of activity subtype node.
        /// </summary>
        public static readonly string ActivitySubType = GetXPath("ActivitySubType");
        /// <summary>
        /// Represents the xmlpath of activitytype node.
        /// </summary>
        public static readonly string ActivityType = GetXPath("ActivityType");
        /// <summary>
        /// Represents the xmlpath of alldayevent node.
        /// </summary>
        public static readonly string AllDayEvent = GetXPath("AllDayEvent");
        /// <summary>
        /// Represents the xmlpath of contactid node.
        /// </summary>
        public static readonly string ContactID = GetXPath("ContactID");
        /// <summary>
        /// Represents the xmlpath of contactname node.
        /// </summary>
        public static readonly string ContactName = GetXPath("ContactName");
        /// <summary>
        /// Represents the xmlpath of date node.
        /// </summary>
        public static readonly string Date = GetXPath("Date");
        /// <summary>
        /// Represents the xmlpath of enddate node.
        /// </summary>
        public static readonly string EndDate = GetXPath("EndDate");
        /// <summary>
        /// Represents the xmlpath of keyword node.
        /// </summary>
        public static readonly string Keyword = GetXPath("Keyword");        
        /// <summary>
        /// Represents the xmlpath of priority node.
        /// </summary>
        public static readonly string Priority = GetXPath("Priority");
        /// <summary>
        /// Represents the xmlpath of private node.
        /// </summary>
        public static readonly string Private = GetXPath("Private");
        /// <summary>
        /// Represents the xmlpath of reason node.
        /// </summary>
        public static readonly string Reason = GetXPath("Reason");
        /// <summary>
        /// Represents the xmlpath of showtimeas node.
        /// </summary>
        public static readonly string ShowTimeAs = GetXPath("ShowTimeAs");
        /// <summary>
        /// Represents the xmlpath of subject node.
        /// </summary>
        public static readonly string Subject = GetXPath("Subject");
        /// <summary>
        /// Represents the xmlpath of synchronised node.
        /// </summary>
        public static readonly string Synchronized = GetXPath("Synchronized");
        /// <summary>
        /// Represents the xmlpath of time node.
        /// </summary>
        public static readonly string Time = GetXPath("Time");
        /// <summary>
        /// Represents the xmlpath of todo node.
        /// </summary>
        public static readonly string ToDo = GetXPath("ToDo");
        /// <summary>
        /// Represents the xmlpath of remindat node.
        /// </summary>
        public static readonly string RemindAt = GetXPath("RemindAt");


    }
}
