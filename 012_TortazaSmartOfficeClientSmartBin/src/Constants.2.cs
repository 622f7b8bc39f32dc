namespace Tortaza.SmartOffice.Client.SmartBinderWordPlugin
{
}
