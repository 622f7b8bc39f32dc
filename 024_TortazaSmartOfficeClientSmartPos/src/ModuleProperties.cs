namespace Tortaza.SmartOffice.Client.SmartPost
{
	/// <summary>
	/// Module numbers the link buttons hand to Module (records of a module for a contact). They
	/// equal the eModules numbers (MODULE_PCM, MODULE_POLICY...), which FormContacts passes in.
	/// </summary>
	internal static class ModuleProperties
	{
		public const int PendingCases			= 1;
		public const int Policy					= 2;
		public const int Investment				= 3;
		public const int AcctMaster				= 4;
		public const int Opportunity			= 5;
		public const int Activities				= 7;
		public const int ChangeMgmtTkt			= 8;
		public const int ServiceRequest			= 11;
		public const int PolicyLinkedToPolicy	= 33;
	}
}
