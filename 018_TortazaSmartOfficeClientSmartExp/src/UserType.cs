namespace Tortaza.SmartOffice.Client.SmartExportPro
{
    /// <summary>
    /// User role ids checked with SIHelper.HasUserRole (UIHelper: columns marked EnterpriseCheck).
    /// </summary>
    internal enum UserType
    {
        Enterprise = 2
    }
}
