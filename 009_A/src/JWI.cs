/*
 * Returns value as a GHC, or null when value is null or another type.
 */
namespace A
{
    
    internal sealed class JWI
    {
        internal static GHC I(object value)
        {
            return (value as GHC);
        }
    }
}
