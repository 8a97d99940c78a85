/*
 * Five members numbered 0 to 4 in declared order; default(LTI) is I.
 */
namespace A
{
    
    
    public enum LTI
    {
        I,
        Z,
        AB,
        BB,
        CB,
    }
}
