/*
 * Posting outcome codes, with RESULT_SUCCESS as 0 and the default; RESULT_ERROR is 1 here but 2 in
 * eAttachmentResult.
 */
namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
	/// <summary>
	/// Summary description for ePostingResult.
	/// </summary>
	public enum ePostingResult : int
	{
		RESULT_SUCCESS 	            = 0,
		RESULT_ERROR	            = 1,
		RESULT_CANCEL	            = 2,
		RESULT_NOCONTACT_SELECTED   = 3,
		RESULT_NOFILE_SELECTED      = 4,
        RESULT_NONE                 = 5
	}
}
