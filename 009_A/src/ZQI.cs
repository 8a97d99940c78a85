/*
 * Five members numbered 0 to 4 in declared order; default(ZQI) is I.
 * The readable names are the device slot's (DeviceController's DeviceState): NoDevice,
 * Connecting, Ready, Failed and BackupReady.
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
        NoDevice = I,
        Connecting = Z,
        Ready = AB,
        Failed = BB,
        BackupReady = CB,
    }
}
