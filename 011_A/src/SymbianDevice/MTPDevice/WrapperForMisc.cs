using System;
using System.Runtime.InteropServices;

namespace SymbianDevice.MTPDevice
{
    #region MtpCopyRequest
    /// <summary>
    /// Sequential layout passes the fields to native code in declaration order. Reordering,
    /// inserting or retyping a field shifts every later offset the native side reads.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct MtpCopyRequest
    {
        public Int32 Size;
        public Int32 Type;
        public byte Flag;
        /// <summary>
        /// IntPtr is 4 bytes in a 32-bit process and 8 in a 64-bit one, so the offsets of later
        /// fields depend on the process bitness.
        /// </summary>
        public IntPtr Handle;
        public QAK Target;
        public Int32 Count;
        public IntPtr Context;
    }
    #endregion

    #region MtpStorageInfo
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct MtpStorageInfo
    {
        public Int32 Size;
        public Int32 Type;
        /// <summary>
        /// Marshalled as a pointer to a null-terminated UTF-16 string, not inline characters.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string Name;
        public Int32 Capacity;
        public Int32 FreeSpace;
        public Int32 Flags;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string Description;
    }
    #endregion

    #region MtpReadRequest
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct MtpReadRequest
    {
        public Int32 Size;
        public Int32 Type;
        public Int32 Count;
        public IntPtr Handle;
        public byte Flag;
        public IntPtr Buffer;
        public QAK Target;
    }
    #endregion

    #region MtpSimpleRequest
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct MtpSimpleRequest
    {
        public Int32 Size;
        public Int32 Type;
        public Int32 Count;
        public IntPtr Handle;
    }
    #endregion

    #region MtpItemInfo
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct MtpItemInfo
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string Id;
        public Int32 Kind;
        /// <summary>
        /// FILETIME holds two 32-bit halves of a count of 100-ns ticks since 1601 (UTC).
        /// </summary>
        public System.Runtime.InteropServices.ComTypes.FILETIME Modified;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string Name;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string Path;
    }
    #endregion

    #region MtpFileEntry
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct MtpFileEntry
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string Id;
        public Int32 Kind;
        public System.Runtime.InteropServices.ComTypes.FILETIME Modified;
        public UInt32 Length;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string Name;
    }
    #endregion

    #region MtpObjectInfo

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct MtpObjectInfo
    {
        public Int32 Size;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string FolderObjectId;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string FolderObjectName;
        public Int32 Kind;
        public System.Runtime.InteropServices.ComTypes.FILETIME Modified;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string Name;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string FullPath;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string FolderName;

        public Int64 FileSize;
        public Int64 TotalSize;
        public Int64 Offset;
        public Int32 Flags;
        public Int32 State;
        public Int64 Timestamp;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string Extra;
    }
    #endregion

    #region DeviceContext
    internal sealed class DeviceContext
    {
        /// <summary>
        /// Static and shared by every caller, with no locking; null until assigned.
        /// </summary>
        internal static ECK Current;
    }
    #endregion

    #region DeviceList
    internal sealed class DeviceList
    {
        /// <summary>
        /// Null until assigned; readers must check before indexing.
        /// </summary>
        internal static NBK[] Items;
    }
    #endregion
    #region ProgressCallback
    /// <summary>
    /// If handed to native code, the delegate must stay referenced until the last callback, or it
    /// may be collected.
    /// </summary>
    internal delegate void ProgressCallback(Int32 percent);
    #endregion

}
