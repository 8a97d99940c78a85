/*
 * Two-member enumeration, I = 0 and Z = 1; default(MQI) is I.
 */
namespace A
{
    public enum MQI
    {
        I,
        Z,
    }
}
