/*
 * Declares the COM add-in connection interface that a host calls on load, unload, add-in list
 * changes, startup completion and the start of shutdown; TypeIdentifier with the Guid lets this
 * local copy be matched to the interop type by type equivalence.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Extensibility
{
    [ComImport]
    [Guid("B65AD801-ABAF-11D0-BB8B-00A0C90F2744")]
    [TypeIdentifier]
    public interface IDTExtensibility2
    {
        /// <summary>
        /// DispIds and member order must stay as declared, since the host binds to them rather than
        /// to names.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnConnection([In] [MarshalAs(UnmanagedType.IDispatch)] object Application, [In] ext_ConnectMode ConnectMode, [In] [MarshalAs(UnmanagedType.IDispatch)] object AddInInst, [In] ref Array custom);
        
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)] 
        void OnDisconnection([In] ext_DisconnectMode RemoveMode, [In] ref Array custom);

        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnAddInsUpdate([In] ref Array custom);
        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnStartupComplete([In] ref Array custom);
        
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnBeginShutdown([In] ref Array custom);
    }
}
