/*
 * Provides P/Invoke declarations for creating a COM bind context and for registering and revoking
 * an object in the active object table.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Tortaza.SmartOffice.Client.SBDXOLink
{
    enum ActiveObjectFlags : uint
    {
        /// <summary>
        /// These values reuse the Ole32 constants, so a flag cast to uint for dwFlags keeps the
        /// same value: strong 0, weak 1.
        /// </summary>
        ACTIVEOBJECT_STRONG = Ole32.ACTIVEOBJECT_STRONG,
        ACTIVEOBJECT_WEAK = Ole32.ACTIVEOBJECT_WEAK
    }

    class Ole32
    {

        public const int ACTIVEOBJECT_STRONG = 0;

        public const int ACTIVEOBJECT_WEAK = 1;

        [DllImport("Ole32.Dll")]
        public static extern int CreateBindCtx(int reserved, out IBindCtx bindCtx);

        /// <summary>
        /// Returns an HRESULT. On success, pdwRegister holds the token that RevokeActiveObject
        /// needs later.
        /// </summary>
        [DllImport("oleaut32.dll")]
        public static extern int RegisterActiveObject(

            [MarshalAs(UnmanagedType.IUnknown)]object punk,

            ref Guid rclsid,

            uint dwFlags,

            out int pdwRegister

        );

        [DllImport("oleaut32.dll")]
        public static extern int RevokeActiveObject(uint pdwRegister, uint pvReserved);
    }

}
