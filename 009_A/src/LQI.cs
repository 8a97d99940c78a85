/*
 * Two-member enumeration, I = 0 and Z = 1; default(LQI) is I.
 */
namespace A
{
    
    
    public enum LQI
    {
        I,
        Z,
    }
}
