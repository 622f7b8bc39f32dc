namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
    /// <summary>
    /// XMLValues provides all the generic values.
    /// </summary>
   class XMLValues
    {
    }
}
