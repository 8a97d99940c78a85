/*
 * Three members numbered 0 to 2 in declared order; default(NRI) is I.
 */
namespace A
{
    public enum NRI
    {
        I,
        Z,
        AB,
    }
}
