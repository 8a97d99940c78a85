using System;

namespace A
{
    /// <summary>
    /// Bit flags: Files | Directories gives 3, and Recursive 0x100 combines with any kind.
    /// </summary>
    [Flags]
    internal enum FileEntryKinds : int
    {
        Files = 1,
        Directories = 2,
        SymbolicLinks = 4,
        CharacterDevices = 8,
        BlockDevices = 0x10,
        NamedPipes = 0x20,
        Sockets = 0x40,
        Hidden = 0x80,
        Recursive = 0x100
    }
}
