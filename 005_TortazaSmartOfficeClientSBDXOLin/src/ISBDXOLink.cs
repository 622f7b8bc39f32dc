/*
 * Defines the dual COM interface, reachable both through vtable binding and through IDispatch by
 * the fixed DispIds 1 to 12.
 */
using System;
using System.Runtime.InteropServices;

namespace Tortaza.SmartOffice.Client.SBDXOLink
{
    [Guid("BCBBA365-4965-4118-8F40-836244F342FA")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]

    public interface ISBDXOLink
    {
        /// <summary>
        /// Late-bound clients call members by these numbers, so changing a DispId breaks them even
        /// if the name stays the same.
        /// </summary>
        [DispId(1)]
        string GetLoginCredential(string initvector, string encryptkey);

        [DispId(2)]
        bool CheckSession();

        [DispId(3)]
        string GetOfficeID();

        [DispId(4)]
        string GetOfficeIDStr();
        
        [DispId(5)]
        string GetOfficeName();
  
        [DispId(6)]
        string GetUserID();

        [DispId(7)]
        string GetUserIDStr();

        [DispId(8)]
        string GetUserName();

        /// <summary>
        /// Role and license checks take the identifier as a string and return a boolean.
        /// </summary>
        [DispId(9)]
        bool HasUserRole(string RoleId);

        [DispId(10)]
        bool HasUserLicense(string LisenseId);

        [DispId(11)]
        string GetSOURL();

        [DispId(12)]
        string GetSiteName();
    }

}
