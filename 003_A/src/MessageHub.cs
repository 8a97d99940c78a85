namespace A
{
    /// <summary>
    /// The messages the phone sends while it restores: FB takes a handler for a message name.
    /// </summary>
    public interface MessageHub
    {
        MessageSubscriptions FB { get; }
    }
}
