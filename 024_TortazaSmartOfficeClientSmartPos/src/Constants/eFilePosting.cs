namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
	/// <summary>
	/// Summary description for eFilePosting.
	/// </summary>
	internal enum eFilePosting : int
	{
		/// <summary>
		/// Zero, the default, means cancel, so an unset value stops the posting.
		/// </summary>
		FILEPOSTING_CANCEL			= 0,
		FILEPOSTING_CONTINUE		= 1,
		FILEPOSTING_SHOWDIALOG		= 2,
		FILEPOSTING_FALSE			= 3
	}
}
