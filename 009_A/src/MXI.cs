/*
 * Casts value to UQI and throws InvalidCastException when value holds another type.
 */
using System.Security;
using UQI = PhoneTransfer.DeviceController;
namespace A
{
    internal sealed class MXI
    {
        internal static UQI I(object value)
        {
            return (UQI)value;
        }
    }
}
