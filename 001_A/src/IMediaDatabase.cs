using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace A
{
    /// <summary>
    /// Bound by GUID; method order is the vtable, so keep it exactly as declared.
    /// </summary>
    [ComImport]
    [Guid("279297D7-16A7-4C1E-AE13-139073D93F5D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IMediaDatabase
    {
        /// <summary>
        /// PreserveSig: every member returns an HRESULT int rather than throwing; negative means
        /// failure. Out values are unreliable after a failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetVersion(out int version);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Open([MarshalAs(UnmanagedType.LPArray)] byte[] buffer, int length);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Save([MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] byte[] buffer, int length, DatabaseKind kind, int options);

        /// <summary>
        /// Read index only after checking the HRESULT, because failure leaves its value unreliable.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int CreatePlaylist([MarshalAs(UnmanagedType.BStr)] string name, PlaylistKind kind, out int index);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetPlaylistData(int index, [MarshalAs(UnmanagedType.LPArray)] byte[] buffer, int length);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int InsertPlaylistItem(long playlistId, int position, int flags, long trackId);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetTrackString(long id, int field, [MarshalAs(UnmanagedType.BStr)] string value);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int DeletePlaylist(long id);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int ClearPlaylist(long id);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int RenamePlaylist(long id, [MarshalAs(UnmanagedType.BStr)] string name);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int DeleteTrack(long id);

        /// <summary>
        /// Seventeen positional ints; nothing matches them by name, so their order must follow the
        /// native signature.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetItemValues(long id, ItemKind kind, int value1, int value2, int value3, int value4, int value5, int value6, int value7, int value8, int value9, int value10, int value11, int value12, int value13, int value14, int value15, int value16, int value17);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetItemString(long id, ItemKind kind, int field, [MarshalAs(UnmanagedType.BStr)] string value);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int AppendItemString(long id, ItemKind kind, int field, [MarshalAs(UnmanagedType.BStr)] string value);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int ClearItemStrings(long id, ItemKind kind);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int CreateTrack(out long id);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetTrackCount(out int count);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetTrackId(int index, out long id);

        /// <summary>
        /// path is ref: its current value is marshaled in and may be replaced on return, while the
        /// other values are pure outputs.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetTrackInfo(long id, out int value1, out int value2, out int value3, out int value4, out long size, out int value5, out int value6, out int value7, out int value8, [MarshalAs(UnmanagedType.BStr)] ref string path, out int value9, out int value10);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetTrackPath(long id, [MarshalAs(UnmanagedType.BStr)] string path);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetPlaylistItemCount(long playlistId, out int count);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetPlaylistItem(long playlistId, int index, out long trackId);

        /// <summary>
        /// The order differs from GetTrackInfo: size follows five ints here but four there, so
        /// values can't be copied positionally.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetTrackInfo(long id, int value1, int value2, int value3, int value4, int value5, long size, int value6, int value7, int value8, int value9, [MarshalAs(UnmanagedType.BStr)] string path);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int ResetTrack(long id);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int RemovePlaylistItem(long playlistId, long trackId);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int AddPlaylistItem(long playlistId, long trackId);

        /// <summary>
        /// Success is reported twice, through the HRESULT and through the result out value; check
        /// both.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int ImportData([MarshalAs(UnmanagedType.LPArray)] byte[] buffer, int length, [MarshalAs(UnmanagedType.BStr)] string path, out int result, int options);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int ExportData([MarshalAs(UnmanagedType.LPArray)] byte[] buffer, int length);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetOption(int value);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Commit();

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetPlaylistInfo(int index, out BXF info, [MarshalAs(UnmanagedType.BStr)] out string name);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetTrackDatabaseId(long id, out long databaseId);

        /// <summary>
        /// Here length comes before the array, unlike the other buffer calls; keep it within
        /// data.Length.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetTrackArtwork(long id, int length, [MarshalAs(UnmanagedType.LPArray)] byte[] data);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetItemString(long id, int field, [MarshalAs(UnmanagedType.BStr)] out string value);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetFormat(DatabaseKind kind, FormatLevel level);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetPlaylistInfoById(long id, out BXF info);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetItemLong(long id, ItemKind kind, int field, long value);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Close();

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int OpenFile([MarshalAs(UnmanagedType.BStr)] string path, FormatLevel level);
    }
}
