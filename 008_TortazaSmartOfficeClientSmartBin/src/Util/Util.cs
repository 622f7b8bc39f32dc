namespace Tortaza.SmartOffice.Client.SmartBinder.Util
{
    public enum FileExtension
    {
        RTF = 0,
        TXT = 1,
        HTM = 2,
        HTML = 3
    }
    /// <summary>
    /// SUCCESS is 0, so a default-initialized result reads as success.
    /// </summary>
    public enum SmartBinderResult
    {
        SUCCESS=0,
        FAILED=1,
        CANCELED=2,
        ABORTED=3,
        // The names 012 (SmartBinderWordPlugin) uses for the same results.
        Success = SUCCESS,
        Fail = FAILED
    }

}
