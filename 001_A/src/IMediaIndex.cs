using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace A
{
    /// <summary>
    /// COM interface bound by this GUID. Member order defines the vtable, so reordering, inserting
    /// or removing methods breaks every later call.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("43710BF4-1932-4D5B-A3EB-786E7B9CC3C8")]
    internal interface IMediaIndex
    {
        /// <summary>
        /// PreserveSig: each method returns the raw HRESULT instead of throwing. Negative values
        /// mean failure, and out values should not be trusted then.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetVersion(out int version);

        /// <summary>
        /// The array is passed as a bare pointer and native code sees only length, so keep length
        /// no greater than buffer.Length.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int LoadData([MarshalAs(UnmanagedType.LPArray)] byte[] buffer, int length);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int MergeData([MarshalAs(UnmanagedType.LPArray)] byte[] buffer, int length);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SaveData([MarshalAs(UnmanagedType.LPArray)] byte[] buffer, int length);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetEntryCount(out int count);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetGroupCount(out int count);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetPendingCount(out int count);

        /// <summary>
        /// Some calls take an int index and others a long id; don't pass one where the other is
        /// expected.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetEntryId(int index, out long id, out int group);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetEntryGroup(long id, int group, int position);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int RemoveEntry(int index);

        /// <summary>
        /// The marshaler converts the returned BSTR to a string and frees the native copy.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetEntryInfo(int index, int group, out int value1, out int value2, out int value3, out int value4, out int value5, out int value6, out int value7, [MarshalAs(UnmanagedType.BStr)] out string text);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetEntryInfo(int index, int group, int value1, int value2, int value3, int value4, int value5, int value6, int value7, [MarshalAs(UnmanagedType.BStr)] string text);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int RemoveGroup(int group);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetLastError(out int error);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetGroupRange(int group, out int first, out int count);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int FindEntryInfo(long id, int group, out int value1, out int value2, out int value3, out int value4, out int value5, out int value6, out int value7, [MarshalAs(UnmanagedType.BStr)] out string text);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetEntryAt(int group, int position, out int index);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetEntryFlag(int index, int flag);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetEntryFlag(long id, out int flag);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int MoveEntry(int fromIndex, int toIndex);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetEntryOrder(int group, int index, out int position);
    }
}
