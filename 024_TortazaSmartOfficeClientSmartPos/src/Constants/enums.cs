/*
 * Three enums with implicit values from zero, in order: SelectionType.Text is 0, FontSize.NA is 7,
 * ReadyState.Complete is 4.
 */
namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
    public enum SelectionType
    {
        Text, Control, None
    }

    public enum FontSize
    {
        One, Two, Three, Four, Five, Six, Seven, NA
    }

    public enum ReadyState
    {
        Uninitialized, Loading, Loaded, Interactive, Complete
    }
}
