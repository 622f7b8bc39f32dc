/*
 * Names for listing all merge codes. The locale is an attribute on the mergecodes root element,
 * and the six column names are lowercase, which matters because XML names are case-sensitive.
 */
namespace Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants
{
    class MCSearchAll
    {
        public MCSearchAll() { }

        public static readonly string xpathLocale = "mergecodes/@locale";
        public static readonly string COL_CODE = "code";
        public static readonly string COL_NAME = "name";
        public static readonly string COL_HELP = "help";
        public static readonly string COL_TYPE = "type";
        public static readonly string COL_CATEGORY = "category";
        public static readonly string COL_HEADER = "header";
    }
}
