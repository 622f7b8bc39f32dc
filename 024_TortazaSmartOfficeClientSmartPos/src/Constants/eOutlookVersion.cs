namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
	/// <summary>
	/// Summary description for eOutlookVersion.
	/// </summary>
	public enum eOutlookVersion : int 
	{
		/// <summary>
		/// Zero, the default, is Outlook2003.
		/// </summary>
		Outlook2003	= 0,
		Outlook2007	= 1
	}
}
