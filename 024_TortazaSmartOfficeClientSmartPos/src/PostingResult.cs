namespace Tortaza.SmartOffice.Client.SmartPost
{
	/// <summary>
	/// Exit codes of SmartPost.exe besides the ePostingResult values: an exception (Failed, the
	/// same code as RESULT_ERROR) and a run that posted nothing (Unknown_Error).
	/// </summary>
	internal enum PostingResult : int
	{
		Failed			= 1,
		Unknown_Error	= 6
	}
}
