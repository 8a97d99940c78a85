/*
 * Seven members numbered 0 to 6 in declared order; default(XTI) is I. The jobs set Z while they
 * prepare, AB when ready, BB while they copy, CB while a batch is written, DB when done and EB when
 * failed. Notify.cs names the states it shows in the transfer window: Idle, Running, Finished and
 * Failed are the jobs' I, BB, DB and EB; no job enters Stopping, Stopped or Cancel, which have
 * values of their own.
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

        Stopping,
        Stopped,
        Cancel,

        Idle = I,
        Running = BB,
        Finished = DB,
        Failed = EB,
    }
}
