/*
 * Chooses contact, business or both searches; BOTH, being 0, is the default.
 */
namespace Tortaza.SmartOffice.Client.SmartBinder
{
    enum eContactSearchType
    {
        BOTH=0,
        CONTACT=1,
        BUSINESS=2
    }
}
