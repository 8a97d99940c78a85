using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace A
{
    /// <summary>
    /// COM interface bound by GUID; keep the declared method order, which is the vtable.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("8DA284E6-E1F7-4a32-A328-C48C045DF474")]
    internal interface IBufferProcessor
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Process([MarshalAs(UnmanagedType.LPArray)] byte[] data, long length);

        /// <summary>
        /// LPStr converts through the ANSI code page, which replaces unrepresentable characters, so
        /// non-ANSI text can arrive altered.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetKey([MarshalAs(UnmanagedType.LPStr)] string value);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetPath([MarshalAs(UnmanagedType.LPStr)] string path);

        /// <summary>
        /// The length is a long; check it fits an int before allocating the array for GetResult.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetResultLength(out long length);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetResult([MarshalAs(UnmanagedType.LPArray)] byte[] buffer, long length);
    }
}
