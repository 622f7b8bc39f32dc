namespace Tortaza.SmartOffice.Client.SmartBinderWordPlugin
{
    /// <summary>
    /// Ribbon image ids: GetImage parses the getImage tag of ribbon.xml (Resources.RibbonUI) as
    /// one of these values, so the numbers must stay equal to the tags there.
    /// </summary>
    public enum eRibbonButtons
    {
        BrowseFieldImage = 1,
        ExpandFieldImage = 2,
        UndoExpandFieldImage = 3,
        InsertFormLetterImage = 4,
        OpenFormLetterImage = 5,
        InsertFormLetterHeaderFooterImage = 6,
        CreateFormLetterImage = 7,
        SaveImage = 8,
        SaveAsImage = 9,
        SaveAndCloseImage = 10,
        LogTraceImage = 11,
        EmailLogImage = 12,
        RefreshImage = 13,
        PrintSaveImage = 14,
        EmailSaveImage = 15,
        CreateNewReportLetterImage = 16,
        NewReportFromLocalImage = 17,
        OpenReportLetterImage = 18,
        RunReportImage = 19
    }

    /// <summary>
    /// The calling-button codes Connect stores in the document session (0 Save, 1 SaveAs,
    /// 2 Save&amp;Close, 3 Print, 4 Email). A plain save or save-and-close of a letter with no
    /// method records it as a draft.
    /// </summary>
    public enum CALL_TYPE
    {
        CALLTYPE_DOWNLOAD = 0,
        CALLTYPE_STANDALONE = 2,
        CALLTYPE_PRINT = 3,
        CALLTYPE_EMAIL = 4
    }

    /// <summary>Letter type codes of the letter records (the numbers ResetToolBarButton switches on).</summary>
    public enum eLetterType
    {
        LetterFromOutlook = 2,
        ReportLetter = 100
    }

    public enum LetterTypes
    {
        ReportLetter = 100
    }

    public enum ReportLetterType
    {
        Report_letters = 100
    }

    /// <summary>
    /// LETTERFROMLOCAL marks a letter opened from the library without tracking information; it
    /// takes no type case of ResetToolBarButton, so every button stays enabled.
    /// </summary>
    public enum LetterType
    {
        LETTER = 1,
        LABEL = 4,
        LETTERFROMLOCAL = 9
    }
}
