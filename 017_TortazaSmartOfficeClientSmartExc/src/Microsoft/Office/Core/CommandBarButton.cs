/*
 * These are embedded COM interop declarations ([TypeIdentifier]) matched to Office's type library
 * by Guid. They cover the bar collection used to add and index bars, the common control
 * properties, and the button with its images, style and Click event. Calls bind through the
 * DispIds, so each value must match the type library.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    // The rest of the Office command-bar interfaces the add-in's toolbar uses (Excel versions
    // before the ribbon), beside CommandBar.cs; same type-library Guids.

    [TypeIdentifier]
    [Guid("000C0300-0000-0000-C000-000000000046")]
    [ComImport]
    public interface _IMsoDispObj
    {
    }

    /// <summary>
    /// The inheritance chain mirrors the type library, so a CommandBarButton can be used wherever a
    /// CommandBarControl is expected.
    /// </summary>
    [TypeIdentifier]
    [Guid("000C0301-0000-0000-C000-000000000046")]
    [ComImport]
    public interface _IMsoOleAccDispObj : _IMsoDispObj
    {
    }

    [TypeIdentifier]
    [Guid("000C0302-0000-0000-C000-000000000046")]
    [ComImport]
    public interface CommandBars : _IMsoDispObj, IEnumerable
    {
        /// <summary>
        /// All four arguments are optional objects, so callers may leave any of them out.
        /// </summary>
        [DispId(1610809346)]
        CommandBar Add([In][Optional] object Name, [In][Optional] object Position, [In][Optional] object MenuBar, [In][Optional] object Temporary);

        /// <summary>
        /// DispId 0 is the default member, which makes this indexer the collection's item lookup.
        /// </summary>
        [DispId(0)]
        CommandBar this[[In] object Index] { get; }
    }

    [TypeIdentifier]
    [Guid("000C0308-0000-0000-C000-000000000046")]
    [ComImport]
    public interface CommandBarControl : _IMsoOleAccDispObj
    {
        [DispId(1610874883)]
        bool BeginGroup { get; set; }

        [DispId(1610874886)]
        string Caption { get; set; }

        [DispId(1610874925)]
        string Tag { get; set; }

        [DispId(1610874927)]
        string TooltipText { get; set; }

        [DispId(1610874930)]
        bool Visible { get; set; }
    }

    /// <summary>
    /// Setting CancelDefault to true tells Office to skip the control's built-in action after the
    /// handler.
    /// </summary>
    public delegate void _CommandBarButtonEvents_ClickEventHandler([In][MarshalAs(UnmanagedType.Interface)] CommandBarButton Ctrl, [In][Out] ref bool CancelDefault);

    [TypeIdentifier]
    [Guid("000C0351-0000-0000-C000-000000000046")]
    [ComImport]
    public interface _CommandBarButtonEvents_Event
    {
        event _CommandBarButtonEvents_ClickEventHandler Click;
    }

    [TypeIdentifier]
    [Guid("000C030E-0000-0000-C000-000000000046")]
    [ComImport]
    public interface CommandBarButton : CommandBarControl, _CommandBarButtonEvents_Event
    {
        [DispId(1610940426)]
        stdole.IPictureDisp Picture { get; set; }

        [DispId(1610940428)]
        stdole.IPictureDisp Mask { get; set; }

        [DispId(1610940424)]
        MsoButtonStyle Style { get; set; }
    }
}
