/*
 * Eight members numbered 0 to 7 in declared order; default(QTI) is I.
 */
namespace A
{
    
    
    public enum QTI
    {
        I,
        Z,
        AB,
        BB,
        CB,
        DB,
        EB,
        FB,
    }
}
