/*
 * Members have explicit values: I, Z and AB are -1000, -1001 and -1002, then BB to EB run from -1
 * to 2, so default(VQI) equals CB, which is 0.
 * As DeviceController's PromptResult: Ok (OK in Notify.cs) is the default button (1), Cancel the
 * alternate (0), Abort a modal session aborted (-1001), and None the session ended without a
 * button (-1002, the code its QuitAllSheets stops with).
 */
namespace A
{
    
    
    public enum VQI
    {
        I = -1000,
        Z = -1001,
        AB = -1002,
        BB = -1,
        CB = 0,
        DB = 1,
        EB = 2,
        None = AB,
        Abort = Z,
        Cancel = CB,
        Ok = DB,
        OK = DB,
    }
}
