namespace Tortaza.SmartOffice.Client.SmartAnalyser8
{
    /// <summary>One browser setting of Resource.IESettings, with the value read from the registry.</summary>
    internal struct stIESettings
    {
        public string RegistryPath;
        public string RegistryKey;
        public string RecommendedValue;
        public string IEVersions;
        public string Condition;
        public string DisplayType;
        /// <summary>"0" DWORD, "1" binary, "2" string.</summary>
        public string RegistryValueKind;
        public string CurrentValue;
        public string DisplayText;
        public bool RequiresUpdate;
    }
}
