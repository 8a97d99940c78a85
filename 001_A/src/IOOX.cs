namespace A
{
    using System.Runtime.InteropServices;

    // The COM interfaces of the native device manager (iMobileDevice.dll's CreateMobileDevMgr, UXF),
    // by the interface ids UXF asks for; no file calls a member of them.

    [ComImport]
    [Guid("7CDD3B0C-1C9E-4f8f-9A22-FBE05852D141")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IOOX_MOBILEDEV_MGR_API
    {
    }

    [ComImport]
    [Guid("8A191989-60CA-4107-AEC8-FA75C21F63CA")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IOOX_MOBILEDEV_IPOD_API
    {
    }

    [ComImport]
    [Guid("08CDD3A2-F18B-4a60-8ED2-134BF8FD6F21")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IOOX_MOBILEDEV_XTZ_API
    {
    }
}
