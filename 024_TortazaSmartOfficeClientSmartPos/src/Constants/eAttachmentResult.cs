namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
	/// <summary>
	/// Summary description for eAttachmentResult.
	/// </summary>
	public enum eAttachmentResult : int	
	{
		/// <summary>
		/// Zero, the default, means success, so an unset result reads as success.
		/// </summary>
		RESULT_SUCCESS 	= 0,
		RESULT_NONE		= 1,
		RESULT_ERROR	= 2
	}
}
