namespace A
{
    /// <summary>
    /// Cancel returns void, so callers cannot learn here whether cancellation took effect.
    /// </summary>
    internal interface ICancelable
    {
        void Cancel();
    }
}
