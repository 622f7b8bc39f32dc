/*
 * Lists command bar layout fields in a fixed order, from left and top to visibility.
 */
namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Constants
{
    internal enum eBarPosition
    {
        POSITION_LEFT = 0,
        POSITION_TOP = 1,
        POSITION_ROWINDEX = 2,
        POSITION_HEIGHT = 3,
        POSITION_WIDTH = 4,
        POSITION_BARPOS = 5,
        POSITION_VISBLE = 6
    }
}
