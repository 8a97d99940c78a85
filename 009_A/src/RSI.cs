/*
 * Seven members numbered 0 to 6 in declared order; default(RSI) is I.
 */
namespace A
{
    public enum RSI
    {
        I,
        Z,
        AB,
        BB,
        CB,
        DB,
        EB,
    }
}
