/*
 * One XPath selecting the v elements of the policy search condition.
 */
namespace Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants
{
    class PolicySearch
    {
        public PolicySearch() { }

        public static readonly string xpathSearchCondContactId = "search/condition/expr/v";
    }
}
