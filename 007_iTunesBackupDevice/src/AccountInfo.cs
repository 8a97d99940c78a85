using A;

namespace iTunesBackupDevice
{
    /// <summary>An account of the address book: its store ID, name, type text, identifier and kind.</summary>
    internal class AccountInfo
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public string TypeName { get; set; }

        public string Identifier { get; set; }

        public SLH Kind { get; set; }

        public bool IsLocal { get; set; }
    }
}
