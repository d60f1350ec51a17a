/*
 * Pairs a position's data, reached through Item, with COM command objects for closing or reversing
 * it and an indexer that returns a command by ETM_Commands id.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ATCenterProxy.interop
{
    [TypeLibType((short)4160)]
    [Guid("FFC7B150-45CB-4CDA-80CF-10E3452D50BB")]
    [ComImport]
    public interface ITC_PositionItemEx
    {
        [DispId(1)]
        ITC_PositionItem Item
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            get;
        }

        [DispId(2)]
        CmdBase ClosePositionCommand
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            get;
        }

        [DispId(3)]
        CmdBase ReversePositionCommand
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// IndexerName changes the indexer's metadata name from Item to Command, avoiding a clash
        /// with the Item property above; C# callers still write this[id].
        /// </summary>
        [IndexerName("Command")]
        [DispId(4)]
        CmdBase this[[In] ETM_Commands _id]
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(4)]
            get;
        }
    }
}
