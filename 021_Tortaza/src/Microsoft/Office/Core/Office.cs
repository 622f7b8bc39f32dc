/*
 * Declares local, type-equivalent COM interop copies of the Office command-bar object model: the
 * bars collection, a single bar, its controls collection, generic controls, buttons with a Click
 * event, and popups, plus the enumerations their properties use. A caller goes from the
 * CommandBars indexer or Add to a CommandBar, then through its Controls collection to Add or index
 * a CommandBarControl, which CommandBarButton and CommandBarPopup extend. A popup's own Controls
 * repeats that step, so menus can nest. Each member's DispId is the id its call is dispatched
 * under, and each enum value is the number sent across COM, so neither may be changed.
 */
namespace Microsoft.Office.Core
{
    using System;
    using System.Collections;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// A single bar: its controls plus placement (Left, Top, Width, Height, RowIndex, Position) and
    /// the Protection flags, all read and written through the COM object.
    /// </summary>
    [ComImport(), Guid("000C0304-0000-0000-C000-000000000046"), TypeIdentifier()]
    public interface CommandBar : _IMsoOleAccDispObj
    {
        /// <summary>
        /// Returns the bar's controls collection marshalled as an interface pointer; new buttons
        /// and popups are added through it.
        /// </summary>
        [DispId(0x60050003)]
        CommandBarControls Controls
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60050003)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        /// <summary>
        /// Removes the bar itself through the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60050004)]
        void Delete();
        [DispId(0x60050005)]
        bool Enabled
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60050005)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60050005)]
            [param: In]
            set;
        }
        [DispId(0x60050008)]
        int Height
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60050008)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60050008)]
            [param: In]
            set;
        }
        [DispId(0x6005000c)]
        int Left
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6005000c)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6005000c)]
            [param: In]
            set;
        }
        /// <summary>
        /// Takes one MsoBarPosition value; the enum's numbers are what reach COM.
        /// </summary>
        [DispId(0x60050013)]
        Microsoft.Office.Core.MsoBarPosition Position
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60050013)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60050013)]
            [param: In]
            set;
        }
        [DispId(0x60050015)]
        int RowIndex
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60050015)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60050015)]
            [param: In]
            set;
        }
        /// <summary>
        /// Takes MsoBarProtection flags combined with bitwise OR, e.g. msoBarNoResize (2) |
        /// msoBarNoMove (4) gives 6; msoBarNoProtection is 0.
        /// </summary>
        [DispId(0x60050017)]
        Microsoft.Office.Core.MsoBarProtection Protection
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60050017)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60050017)]
            [param: In]
            set;
        }
        [DispId(0x6005001b)]
        int Top
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6005001b)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6005001b)]
            [param: In]
            set;
        }
        [DispId(0x6005001e)]
        bool Visible
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6005001e)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6005001e)]
            [param: In]
            set;
        }
        [DispId(0x60050020)]
        int Width
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60050020)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60050020)]
            [param: In]
            set;
        }
    }

    [ComImport(), Guid("000C0306-0000-0000-C000-000000000046"), TypeIdentifier()]
    public interface CommandBarControls : _IMsoDispObj, IEnumerable
    {
        /// <summary>
        /// Every argument is an optional VARIANT (UnmanagedType.Struct on object), so C# callers
        /// can omit any of them and Type.Missing is passed instead. The result is the new control
        /// as a CommandBarControl.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020000)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CommandBarControl Add([In, Optional, MarshalAs(UnmanagedType.Struct)] object Type, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Id, [In, MarshalAs(UnmanagedType.Struct), Optional] object Parameter, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Before, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Temporary);
        /// <summary>
        /// The index is marshalled as a VARIANT, so the object passed decides its type on the COM
        /// side.
        /// </summary>
        [DispId(0)]
        CommandBarControl this[[In, MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    /// <summary>
    /// Members redeclared here hide the same-named ones inherited from CommandBarControl. A call
    /// through a CommandBarPopup reference uses the DispIds declared here, not the base ones.
    /// </summary>
    [ComImport, TypeIdentifier(), Guid("000C030A-0000-0000-C000-000000000046")]
    public interface CommandBarPopup : CommandBarControl
    {
        [DispId(0x60050000)]
        bool BeginGroup
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60050000)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60050000)]
            [param: In]
            set;
        }
        /// <summary>
        /// Strings cross as BSTRs in both directions.
        /// </summary>
        [DispId(0x60050003)]
        string Caption
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60050003)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60050003)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(0x6005000a)]
        bool Enabled
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6005000a)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6005000a)]
            [param: In]
            set;
        }
        /// <summary>
        /// Passed to and from COM as a BSTR like Caption; nothing in these interfaces interprets
        /// it.
        /// </summary>
        [DispId(0x6005001a)]
        string OnAction
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6005001a)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6005001a)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(0x60050023)]
        string Tag
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60050023)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60050023)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// The popup's own child controls; adding to this collection builds a submenu.
        /// </summary>
        [DispId(0x60060001)]
        CommandBarControls Controls
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60060001)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    /// <summary>
    /// Declared out of numeric order; the values 0 to 6 are what COM sees, so keep them as written.
    /// </summary>
    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoBarPosition")]
    public enum MsoBarPosition
    {
        msoBarBottom = 3,
        msoBarFloating = 4,
        msoBarLeft = 0,
        msoBarMenuBar = 6,
        msoBarPopup = 5,
        msoBarRight = 2,
        msoBarTop = 1
    }

    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoBarProtection")]
    public enum MsoBarProtection
    {
        /// <summary>
        /// Each value except msoBarNoProtection (0) is a separate bit, so several protections
        /// combine in one value.
        /// </summary>
        msoBarNoChangeDock = 0x10,
        msoBarNoChangeVisible = 8,
        msoBarNoCustomize = 1,
        msoBarNoHorizontalDock = 0x40,
        msoBarNoMove = 4,
        msoBarNoProtection = 0,
        msoBarNoResize = 2,
        msoBarNoVerticalDock = 0x20
    }

    /// <summary>
    /// Icon (1) and Caption (2) add up to IconAndCaption (3). The numbers, not the names, are sent
    /// to COM.
    /// </summary>
    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoButtonStyle")]
    public enum MsoButtonStyle
    {
        msoButtonAutomatic = 0,
        msoButtonCaption = 2,
        msoButtonIcon = 1,
        msoButtonIconAndCaption = 3,
        msoButtonIconAndCaptionBelow = 11,
        msoButtonIconAndWrapCaption = 7,
        msoButtonIconAndWrapCaptionBelow = 15,
        msoButtonWrapCaption = 14
    }

    /// <summary>
    /// Ctrl is the clicked button. CancelDefault is [In, Out] by ref, so a value the handler
    /// assigns is returned to the caller.
    /// </summary>
    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core._CommandBarButtonEvents_ClickEventHandler")]
    public delegate void _CommandBarButtonEvents_ClickEventHandler([In, MarshalAs(UnmanagedType.Interface)] CommandBarButton Ctrl, [Out, In] ref bool CancelDefault);

    // The rest of the command-bar interfaces the add-in's toolbar uses (Outlook 2007 and earlier),
    // in the same embedded-interop style; Guids and DispIds of the Office type library.
    [ComImport(), Guid("000C0300-0000-0000-C000-000000000046"), TypeIdentifier()]
    public interface _IMsoDispObj
    {
    }

    /// <summary>
    /// Carries no members; like _IMsoDispObj, it exists only so the interfaces below share the
    /// library's inheritance chain.
    /// </summary>
    [ComImport(), Guid("000C0301-0000-0000-C000-000000000046"), TypeIdentifier()]
    public interface _IMsoOleAccDispObj : _IMsoDispObj
    {
    }

    /// <summary>
    /// The explorer's toolbars, by name or 1-based index.
    /// </summary>
    [ComImport(), Guid("000C0302-0000-0000-C000-000000000046"), TypeIdentifier()]
    public interface CommandBars : _IMsoDispObj, IEnumerable
    {
        /// <summary>
        /// All four arguments are optional objects, so any can be omitted. The result is the new
        /// bar.
        /// </summary>
        [DispId(0x60030002)]
        CommandBar Add([In, Optional] object Name, [In, Optional] object Position, [In, Optional] object MenuBar, [In, Optional] object Temporary);
        /// <summary>
        /// Looks a bar up by the object passed as Index and returns it as a CommandBar.
        /// </summary>
        [DispId(0)]
        CommandBar this[[In] object Index] { get; }
    }

    /// <summary>
    /// The members every control shares; CommandBarButton and CommandBarPopup build on this
    /// interface.
    /// </summary>
    [ComImport(), Guid("000C0308-0000-0000-C000-000000000046"), TypeIdentifier()]
    public interface CommandBarControl : _IMsoOleAccDispObj
    {
        [DispId(0x60040003)]
        bool BeginGroup { get; set; }
        [DispId(0x60040006)]
        string Caption { get; set; }
        [DispId(0x6004000d)]
        bool Enabled { get; set; }
        [DispId(0x6004002d)]
        string Tag { get; set; }
        [DispId(0x6004002f)]
        string TooltipText { get; set; }
        [DispId(0x60040032)]
        bool Visible { get; set; }
        /// <summary>
        /// Temporary is optional and may be omitted.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6004000a)]
        void Delete([In, Optional] object Temporary);
    }

    [ComImport(), Guid("000C0351-0000-0000-C000-000000000046"), TypeIdentifier()]
    public interface _CommandBarButtonEvents_Event
    {
        event _CommandBarButtonEvents_ClickEventHandler Click;
    }

    /// <summary>
    /// Inherits the Click event from _CommandBarButtonEvents_Event, so a handler can be attached
    /// directly to a button reference with +=.
    /// </summary>
    [ComImport(), Guid("000C030E-0000-0000-C000-000000000046"), TypeIdentifier()]
    public interface CommandBarButton : CommandBarControl, _CommandBarButtonEvents_Event
    {
        /// <summary>
        /// Picture and Mask are stdole IPictureDisp objects handed to COM as they are.
        /// </summary>
        [DispId(0x6005000a)]
        stdole.IPictureDisp Picture { get; set; }
        [DispId(0x6005000c)]
        stdole.IPictureDisp Mask { get; set; }
        [DispId(0x60050008)]
        MsoButtonStyle Style { get; set; }
    }
}
