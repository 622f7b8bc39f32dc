/*
 * Local COM interop definitions for part of the Office command bar object model: a bar, its
 * collection of controls, and the enums for bar position, protection and button style. Marked with
 * TypeIdentifier, the interfaces and enums stand in for the Office types by GUID and identifier,
 * so calls go to the host's real command bar objects. Code reaches a bar's buttons through
 * Controls, adds new ones with Add, and positions, sizes or hides the bar through its properties.
 * Enum values cross the COM boundary as numbers, so each one must equal its Office value.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    [TypeIdentifier]
    [Guid("000C0304-0000-0000-C000-000000000046")]
    [ComImport]
    public interface CommandBar : _IMsoOleAccDispObj
    {
        /// <summary>
        /// Returns the bar's control collection, which is where new buttons are added and existing
        /// ones are looked up.
        /// </summary>
        [DispId(1610874883)]
        CommandBarControls Controls
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874883)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(1610874885)]
        bool Enabled
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874885)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874885)]
            [param: In]
            set;
        }

        [DispId(1610874888)]
        int Height
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874888)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874888)]
            [param: In]
            set;
        }

        [DispId(1610874892)]
        int Left
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874892)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874892)]
            [param: In]
            set;
        }

        /// <summary>
        /// Docking uses MsoBarPosition numbers; setting msoBarFloating, value 4, undocks the bar,
        /// and Left and Top then place it on screen.
        /// </summary>
        [DispId(1610874899)]
        MsoBarPosition Position
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874899)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874899)]
            [param: In]
            set;
        }

        /// <summary>
        /// RowIndex orders docked bars that share the same edge.
        /// </summary>
        [DispId(1610874901)]
        int RowIndex
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874901)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874901)]
            [param: In]
            set;
        }

        /// <summary>
        /// Protection values are bit flags, so they combine with bitwise OR: msoBarNoCustomize 1
        /// with msoBarNoMove 4 gives 5.
        /// </summary>
        [DispId(1610874903)]
        MsoBarProtection Protection
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874903)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874903)]
            [param: In]
            set;
        }

        [DispId(1610874907)]
        int Top
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874907)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874907)]
            [param: In]
            set;
        }

        /// <summary>
        /// Hiding a bar through Visible keeps it and its controls, so it can be shown again later.
        /// </summary>
        [DispId(1610874910)]
        bool Visible
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874910)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874910)]
            [param: In]
            set;
        }

        [DispId(1610874912)]
        int Width
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874912)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874912)]
            [param: In]
            set;
        }
    }

    /// <summary>
    /// The collection is enumerable, so a foreach loop visits each control on the bar.
    /// </summary>
    [TypeIdentifier]
    [Guid("000C0306-0000-0000-C000-000000000046")]
    [ComImport]
    public interface CommandBarControls : _IMsoDispObj, IEnumerable
    {
        /// <summary>
        /// Every parameter is an optional object; C# passes Type.Missing for any argument left out,
        /// and the host then uses its default. Temporary set to true makes the host drop the
        /// control when the application closes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809344)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CommandBarControl Add([In][Optional][MarshalAs(UnmanagedType.Struct)] object Type, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Id, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Parameter, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Before, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Temporary);

        /// <summary>
        /// Index is an object, so it can be a 1-based position or a control caption.
        /// </summary>
        [DispId(0)]
        CommandBarControl this[[In][MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    /// <summary>
    /// Values mirror the Office constants and must not be renumbered.
    /// </summary>
    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoBarPosition")]
    public enum MsoBarPosition
    {
        msoBarLeft = 0,
        msoBarTop = 1,
        msoBarRight = 2,
        msoBarBottom = 3,
        msoBarFloating = 4,
        msoBarPopup = 5,
        msoBarMenuBar = 6
    }
    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoBarProtection")]
    public enum MsoBarProtection
    {
        /// <summary>
        /// Powers of two allow these flags to be combined; 0 removes all protection.
        /// </summary>
        msoBarNoProtection = 0,
        msoBarNoCustomize = 1,
        msoBarNoResize = 2,
        msoBarNoMove = 4,
        msoBarNoChangeVisible = 8,
        msoBarNoChangeDock = 16,
        msoBarNoVerticalDock = 32,
        msoBarNoHorizontalDock = 64
    }
    /// <summary>
    /// The numbers are not contiguous, with 7, 11, 14 and 15 after 3, because each must equal the
    /// Office constant of the same name.
    /// </summary>
    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoButtonStyle")]
    public enum MsoButtonStyle
    {
        msoButtonAutomatic = 0,
        msoButtonIcon = 1,
        msoButtonCaption = 2,
        msoButtonIconAndCaption = 3,
        msoButtonIconAndWrapCaption = 7,
        msoButtonIconAndCaptionBelow = 11,
        msoButtonWrapCaption = 14,
        msoButtonIconAndWrapCaptionBelow = 15
    }
}
