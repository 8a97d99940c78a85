/*
 * Five members numbered 0 to 4 in declared order; default(ZQI) is I.
 */
namespace A
{
    
    
    public enum ZQI
    {
        I,
        Z,
        AB,
        BB,
        CB,
    }
}
