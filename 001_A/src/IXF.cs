using System;
using System.Runtime.InteropServices;

namespace A
{
    /// <summary>
    /// If native code holds this as a function pointer, keep the delegate referenced, or the
    /// garbage collector can reclaim it.
    /// </summary>
    internal delegate void DeviceConnectionCallback(IntPtr devAcess, [MarshalAs(UnmanagedType.BStr)] string psn, [MarshalAs(UnmanagedType.Interface)] object pInOutReceiver, GXF connType);
}
