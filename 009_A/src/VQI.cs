/*
 * Members have explicit values: I, Z and AB are -1000, -1001 and -1002, then BB to EB run from -1
 * to 2, so default(VQI) equals CB, which is 0. OK is DB, the default button's answer (1).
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

        OK = DB,
    }
}
