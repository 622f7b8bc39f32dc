/*
 * Enums for icon ids, lookup list ids and data column types. eIcon gives each numbered id an alias
 * name with the same value, so ToString on such a value may return either name.
 */
namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Constants
{
    internal enum eIcon { ICON_ID_1 = 1, ICON_ID_2 = 2, ICON_ID_3 = 3, ICON_ID_4 = 4, ICON_ID_5 = 5,
        eSmartReportIcon = ICON_ID_1, eSmartViewLogIcon = ICON_ID_2, eSmartEmailLogIcon = ICON_ID_3, ePostToSO = ICON_ID_4, DNC = ICON_ID_5 };
    internal enum eLookupId { KEYWORDS = 353, CATEGORY = 2210, FAMILY = 2212 };
    internal enum eDataColumnType
    {
        EN_UNKNOWN = 0,
        EN_TEXT = 1,
        EN_NUMERIC = 2,
        EN_NUMBER = 3,
        EN_CURRENCY = 4,
        EN_PERCENTAGE = 5,
        EN_DATE = 6,
        EN_DATETIME = 7,
        EN_TIME = 8
    };
}
