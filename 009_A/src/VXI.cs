/*
 * Returns value as a UQI, or null when value is null or another type.
 */
using System.Security;
using UQI = PhoneTransfer.DeviceController;
namespace A
{
    internal sealed class VXI
    {
        internal static UQI I(object value)
        {
            return (value as UQI);
        }
    }
}
