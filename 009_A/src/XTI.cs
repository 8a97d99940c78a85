/*
 * Seven members numbered 0 to 6 in declared order; default(XTI) is I.
 */
namespace A
{
    public enum XTI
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
