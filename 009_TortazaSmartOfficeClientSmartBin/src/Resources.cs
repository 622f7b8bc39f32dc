namespace Tortaza.SmartOffice.Client.SmartBinderNotesLib
{
	/// <summary>
	/// Marks the assembly that holds Resources.resx; ResourceHelper reads its strings.
	/// </summary>
	internal class Resources
	{
	}
}
