namespace A
{
    /// <summary>Holds one static object reference (no state), which stays null until assigned.</summary>
    internal sealed class BFG
    {
        internal static object I;
    }
}
