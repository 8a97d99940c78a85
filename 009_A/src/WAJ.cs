/*
 * Allocates a JIG array of the given length; a negative length throws OverflowException.
 */
using System.Security.Cryptography;
namespace A
{
    
    internal sealed class WAJ
    {
        internal static JIG[] I(int length)
        {
            return new JIG[length];
        }
    }
}
