namespace Tortaza.SmartOffice.Client.SmartOfficeAnalyzer
{
    /// <summary>
    /// Application ids sent to SORC for localized strings. The analyzer shares the id of the
    /// SmartAnalyzer ActiveX (SmartAnalyser8 Constants.SORC_APPID).
    /// </summary>
    internal enum AppName
    {
        SMARTOFFICEANALYZER = 115,
    }
}
