namespace Tortaza.SmartOffice.Client.SmartPost
{
    /// <summary>
    /// Summary description for eContextSearch.
    /// </summary>
    public enum eContextSearch : int 
    {
        /// <summary>
        /// The values are powers of two, so they can be combined as bit flags.
        /// </summary>
        CONTACT_SEARCH        = 1,
        OPPORTUNITY_SEARCH    = 2,
        POLICY_SEARCH         = 4
    }
}
