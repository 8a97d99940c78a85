using System;

namespace A
{
    /// <summary>
    /// All = 0x1FF is the OR of the nine bits from 1 through 0x100.
    /// </summary>
    [Flags]
    internal enum FilePermissions : int
    {
        None = 0,
        All = 0x1FF,
        OtherExecute = 1,
        OtherWrite = 2,
        OtherRead = 4,
        GroupExecute = 8,
        GroupWrite = 0x10,
        GroupRead = 0x20,
        OwnerExecute = 0x40,
        OwnerWrite = 0x80,
        OwnerRead = 0x100
    }
}
