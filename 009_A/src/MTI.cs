/*
 * Three members numbered 0 to 2 in declared order; default(MTI) is I.
 */
namespace A
{
    
    
    public enum MTI
    {
        I,
        Z,
        AB,
    }
}
