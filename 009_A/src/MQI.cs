/*
 * Two-member enumeration, I = 0 and Z = 1; default(MQI) is I.
 * The readable names are the device slot's flow (DeviceController's FlowType): QSI gives the
 * source's slot I and the destination's Z, and nComputerPhone drives the right panel, the
 * destination's.
 */
namespace A
{
    public enum MQI
    {
        I,
        Z,
        nPhoneComputer = I,
        nComputerPhone = Z,
    }
}
