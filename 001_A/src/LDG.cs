namespace A
{
    /// <summary>
    /// Takes no arguments, so any state must come from the delegate's target or closure.
    /// </summary>
    internal delegate void ActionCallback();
}
