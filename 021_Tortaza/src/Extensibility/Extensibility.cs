/*
 * Declares local COM interop copies of the add-in connection interface that a host calls into, and
 * of the connect and disconnect mode enumerations it passes. TypeIdentifier makes the runtime
 * treat each declaration as equivalent to the type-library type named by its scope and identifier.
 */
namespace Extensibility
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [TypeIdentifier(), ComImport, Guid("B65AD801-ABAF-11D0-BB8B-00A0C90F2744")]
    public interface IDTExtensibility2
    {
        /// <summary>
        /// DispId fixes the dispatch id each call arrives under. OnConnection receives the host
        /// application and the add-in object as IDispatch references, and every method takes the
        /// custom array by reference.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void OnConnection([In, MarshalAs(UnmanagedType.IDispatch)] object Application, [In] ext_ConnectMode ConnectMode, [In, MarshalAs(UnmanagedType.IDispatch)] object AddInInst, [In] ref Array custom);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        void OnDisconnection([In] ext_DisconnectMode RemoveMode, [In] ref Array custom);
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        void OnAddInsUpdate([In] ref Array custom);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        void OnStartupComplete([In] ref Array custom);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        void OnBeginShutdown([In] ref Array custom);
    }

    [TypeIdentifier("ac0714f2-3d04-11d1-ae7d-00a0c90f26f4", "Extensibility.ext_ConnectMode"), Guid("289E9AF1-4973-11D1-AE81-00A0C90F26F4")]
    public enum ext_ConnectMode
    {
        /// <summary>
        /// Members are listed out of numeric order. The explicit values, not their position, are
        /// what pass through COM, so they must not be renumbered.
        /// </summary>
        ext_cm_AfterStartup = 0,
        ext_cm_CommandLine = 3,
        ext_cm_External = 2,
        ext_cm_Solution = 4,
        ext_cm_Startup = 1,
        ext_cm_UISetup = 5
    }

    [TypeIdentifier("ac0714f2-3d04-11d1-ae7d-00a0c90f26f4", "Extensibility.ext_DisconnectMode"), Guid("289E9AF2-4973-11D1-AE81-00A0C90F26F4")]
    public enum ext_DisconnectMode
    {
        ext_dm_HostShutdown = 0,
        ext_dm_SolutionClosed = 3,
        ext_dm_UISetupComplete = 2,
        ext_dm_UserClosed = 1
    }
}
