/*
 * Enums for column value types, contact search scope, date parts, and the SQL comparison operators
 * a filter can use.
 */
namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin
{
    internal enum eColumnType
    {
        dtStr = 0,
        dtInt = 1,
        dtDouble = 2,
        dtDate = 3,
        dtDateTime = 4,
        dtLookup = 5
    }

    internal enum eContactSearchType
    {
        BOTH = 0,
        CONTACT = 1,
        BUSINESS = 2,
        SETS = 3
    }

    internal enum eDate
    {
        DAY = 0,
        MONTH = 1,
        YEAR = 2
    }

    /// <summary>
    /// Most negated operators take the number after their positive form, as with EQ 2 and NOTEQ 3,
    /// but NOTNULL is 15, not 2.
    /// </summary>
    internal enum eSQLOP
    {
        NONE = 0,
        ISNULL = 1,
        EQ = 2,
        NOTEQ = 3,
        LIKE = 4,
        NOTLIKE = 5,
        LT = 6,
        NOTLT = 7,
        GT = 8,
        NOTGT = 9,
        BT = 10,
        NOTBT = 11,
        CONTN = 12,
        NOTCONTN = 13,
        RANGE = 14,
        NOTNULL = 15,
        BLANK = 16,
        NOTBLANK = 17,
        POPULARDATES = 18
    }
}
