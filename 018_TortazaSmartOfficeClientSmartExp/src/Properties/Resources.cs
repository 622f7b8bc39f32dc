namespace Tortaza.SmartOffice.Client.SmartExportPro.Properties
{
    /// <summary>
    /// ListViewHelper reads its sort arrows as Properties.Resources; they are the images of the
    /// part's Resources class.
    /// </summary>
    internal class Resources : global::Tortaza.SmartOffice.Client.SmartExportPro.Resources
    {
    }
}
