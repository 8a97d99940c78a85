namespace A
{
    /// <summary>Holds one static callback, which stays null (no callback) until assigned.</summary>
    internal sealed class KFG
    {
        internal static BKK I;
    }
}
