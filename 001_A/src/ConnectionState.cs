namespace A
{
    /// <summary>
    /// Implicit values 0, 1 and 2; an unset field reads as Disconnected.
    /// </summary>
    internal enum ConnectionState : int
    {
        Disconnected,
        Connecting,
        Connected
    }
}
