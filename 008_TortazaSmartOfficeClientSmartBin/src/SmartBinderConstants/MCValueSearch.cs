/*
 * Names for merge code value requests. Contact and policy ids sit as id attributes on sibling
 * elements under mnemonic/object, the codes go in mnemonic/codes, and results carry three columns.
 */
namespace Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants
{
    class MCValueSearch
    {
        public MCValueSearch() { }
       
        public static readonly string xpathContactId    = "mnemonic/object/Contact/@id";
        public static readonly string xpathPolicyId     = "mnemonic/object/Policy/@id";
        public static readonly string xpathCodes        = "mnemonic/codes";
        public static readonly string COL_MERGECODE     = "MergeCode";
        public static readonly string COL_MERGECODEVALUE = "MergeCodeValue";
        public static readonly string COL_ERROR         = "Error";
    }
}
