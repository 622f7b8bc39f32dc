namespace Tortaza.SmartOffice.Client.SmartBinder
{
    /// <summary>
    /// Document kinds of the letter save dialog (FormSaveFormLetter). ContactLetter and FormLetter
    /// are the letter type codes 1 and 2; the kinds from Notes on are fixed (the user can't pick
    /// the destination).
    /// </summary>
    internal enum ELetterTypes
    {
        ContactLetter = 1,
        FormLetter = 2,
        Notes = 9,
        Certificate = 10,
        Voucher = 11,
        NewBusiness = 12,
        FlashDialog = 13
    }

    /// <summary>
    /// Calling-button codes (SmartBinderConstants.eButtonType) of the saves that need a contact:
    /// print and e-mail go to the contact's letter log, linked to the current record.
    /// </summary>
    internal enum SaveStatusType
    {
        CONTACT = 3,
        LINKTABLE = 4
    }
}
