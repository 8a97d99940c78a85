/*
 * Returns value as a Stream, or null when value is not a Stream.
 */
using System.IO;
namespace A
{
    
    internal sealed class CAJ
    {
        internal static Stream I(object value)
        {
            return (value as Stream);
        }
    }
}
