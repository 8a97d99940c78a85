/*
 * Returns value as an APH, or null when value is null or another type.
 */
using System.Net.Security;
using System.Security.Authentication;
namespace A
{
    
    internal sealed class TWI
    {
        internal static APH I(object value)
        {
            return (value as APH);
        }
    }
}
