/*
 * Eight members numbered 0 to 7 in declared order; default(QTI) is I. The jobs set an item AB
 * while it is copied, FB when done, DB when failed and EB when stopped. Notify.cs's names: Init,
 * Running, Error, Stop and Completed are those; AUI's packing (Preparing) and its app copies
 * (RegisterError) are BB and CB, which JTI shows as running.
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

        Init = I,
        Running = AB,
        Preparing = BB,
        RegisterError = CB,
        Error = DB,
        Stop = EB,
        Completed = FB,
    }
}
