namespace Tortaza.SmartOffice.Client.SmartReportPro
{
    /// <summary>
    /// Policy class
    /// </summary>
    public class Policy
    {
        /// <summary>
        /// Policy Id
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// Policy Number
        /// </summary>
        public string PolicyNumber { get; set; }
        /// <summary>
        /// Plan Name
        /// </summary>
        public string PlanName { get; set; }
        /// <summary>
        /// Holding type
        /// </summary>
        public string HoldingType { get; set; }
        /// <summary>
        /// Role
        /// </summary>
        public string Role { get; set; }
        /// <summary>
        /// Policy status
        /// </summary>
        public string PolicyStatus { get; set; }
    }
}
